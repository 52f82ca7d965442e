namespace belveVia
{
    /// <summary>
    /// Plain holder of ten hit parameter texts; every property starts as null until it is set.
    /// </summary>
    class HitParameters
    {
        internal string PrimaryText { get; set; }
        internal string SecondaryText { get; set; }
        internal string TertiaryText { get; set; }
        internal string FourthText { get; set; }
        internal string FifthText { get; set; }
        internal string SixthText { get; set; }
        internal string SeventhText { get; set; }
        internal string EighthText { get; set; }
        internal string NinthText { get; set; }
        internal string TenthText { get; set; }
    }
}
