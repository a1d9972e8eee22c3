namespace Play
{
    /// <summary>Stage04 (Manager04) on the common rig.</summary>
    public static class Stage04
    {
        public static void Build()
        {
            Rig r = Rig.Build<Manager04>();
        }
    }
}
