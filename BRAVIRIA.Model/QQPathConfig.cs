/*
 * Serializable holder of a nullable ID and one string value, 字段1; setters store values unchecked
 * and getters return them unchanged.
 */
using System;

namespace BRAVIRIA.Model
{
    [Serializable]
    public class QQPathConfig
    {
        private int? _id;
        
        private string _字段1;

        public QQPathConfig()
        {}
        public int? ID
        {
            set { _id = value; }
            get { return _id;}
        }
        public string 字段1
        {
            set { _字段1 = value; }
            get { return _字段1;}
        }
    }
}
