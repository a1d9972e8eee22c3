namespace Play
{
    /// <summary>Stage05 (Manager05) on the common rig.</summary>
    public static class Stage05
    {
        public static void Build()
        {
            Rig r = Rig.Build<Manager05>();
        }
    }
}
