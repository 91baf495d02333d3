/*
 * Adds underline width and colour to Entry as bindable properties, so they can be set from
 * bindings and styles. The CLR properties only wrap GetValue and SetValue, so the static fields
 * are the real store.
 */
using Xamarin.Forms;

namespace BRAVIRIA.Controls
{
    /// <summary>
    /// An Entry drawn with an underline of the given width and colour.
    /// </summary>
    public class H1Entry : Entry
    {
        /// <summary>
        /// Width defaults to 1.0 and colour to Color.Default until something sets them.
        /// </summary>
        public static readonly BindableProperty UnderlineWidthProperty =
            BindableProperty.Create(nameof(UnderlineWidth), typeof(double), typeof(H1Entry), 1.0);

        public static readonly BindableProperty UnderlineColorProperty =
            BindableProperty.Create(nameof(UnderlineColor), typeof(Color), typeof(H1Entry), Color.Default);

        public double UnderlineWidth
        {
            get => (double)GetValue(UnderlineWidthProperty);
            set => SetValue(UnderlineWidthProperty, value);
        }

        public Color UnderlineColor
        {
            get => (Color)GetValue(UnderlineColorProperty);
            set => SetValue(UnderlineColorProperty, value);
        }
    }
}
