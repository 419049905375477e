internal struct AppVersion
{
    private int major;
    private int minor;
    private int build;
    private bool isBeta;

    public AppVersion(int major, int minor, int build, bool isBeta)
    {
        this.major = major;
        this.minor = minor;
        this.build = build;
        this.isBeta = isBeta;
    }

    public int GetMajor()
    {
        return major;
    }

    public int GetMinor()
    {
        return minor;
    }

    public bool GetIsBeta()
    {
        return isBeta;
    }

    public int GetBuild()
    {
        return build;
    }

    /// <summary>
    /// Version as a single comparable number.
    /// </summary>
    public int ToNumber()
    {
        // For example, 2.3.15 gives 20315. isBeta is ignored. Minor or build values above 99 spill
        // into the next field, so 1.100.0 equals 2.0.0.
        return major * 10000 + minor * 100 + build;
    }

    /// <summary>
    /// Version as a single comparable number without the build part.
    /// </summary>
    public int ToMajorMinorNumber()
    {
        // The build is dropped, so 2.3.15 gives 20300.
        return major * 10000 + minor * 100;
    }
}
