namespace CASDK2
{
    /// <summary>
    /// One entry of a device list, as cleared by CASDK2Discovery.DestroyListOfDevices.
    /// </summary>
    public class CASDK2DeviceData
    {
    }

    /// <summary>
    /// Measurement date and time of a CASDK2MeasData record.
    /// </summary>
    public class CASDK2Date
    {
    }

    /// <summary>
    /// Interval measurement metadata of a CASDK2IntervalData record.
    /// </summary>
    public class CASDK2IntervalMetadata
    {
    }
}
