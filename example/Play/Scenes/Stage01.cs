namespace Play
{
    /// <summary>Stage01 (Manager01) on the common rig.</summary>
    public static class Stage01
    {
        public static void Build()
        {
            Rig r = Rig.Build<Manager01>();
        }
    }
}
