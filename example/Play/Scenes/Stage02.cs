namespace Play
{
    /// <summary>Stage02 (Manager02) on the common rig.</summary>
    public static class Stage02
    {
        public static void Build()
        {
            Rig r = Rig.Build<Manager02>();
        }
    }
}
