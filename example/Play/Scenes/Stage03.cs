namespace Play
{
    /// <summary>Stage03 (Manager03) on the common rig.</summary>
    public static class Stage03
    {
        public static void Build()
        {
            Rig r = Rig.Build<Manager03>();
        }
    }
}
