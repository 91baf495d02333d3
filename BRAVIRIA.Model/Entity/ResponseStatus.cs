/*
 * Serializable holder for one true or false result.
 */
using System;

namespace BRAVIRIA.Model.Entity
{
    [Serializable]
    public class ResponseStatus
    {
        public bool Status { get; set; }
    }
}
