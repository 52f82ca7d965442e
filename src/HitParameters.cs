namespace belveVia
{
    /// <summary>
    /// Plain holder of one field's metadata texts; every property starts as null until it is set.
    /// </summary>
    class HitParameters
    {
        internal string Name { get; set; }
        internal string Id { get; set; }
        internal string Kind { get; set; }
        internal string FourthText { get; set; }
        internal string Group { get; set; }
        internal string Status { get; set; }
        internal string Description { get; set; }
        internal string EighthText { get; set; }
        internal string RepeatCount { get; set; }
        internal string TenthText { get; set; }
    }
}
