/*
 * Holds three text values, each null until it is set.
 */
namespace belveVia
{
    class TrackingSettings
    {
        internal string KeyText { get; set; }
        internal string ValueText { get; set; }
        internal string LabelText { get; set; }
    }
}
