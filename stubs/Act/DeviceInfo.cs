// Stand-in for the maker's framework's DeviceInfo (no device here): a setting.
public static class DeviceInfo
{
    public static bool IsTablet = false;
}
