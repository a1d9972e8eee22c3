namespace Play
{
    /// <summary>Stage07 (Manager07) on the common rig.</summary>
    public static class Stage07
    {
        public static void Build()
        {
            Rig r = Rig.Build<Manager07>();
        }
    }
}
