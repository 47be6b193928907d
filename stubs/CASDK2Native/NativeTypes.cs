// Stand-in for the native objects of the measuring SDK, which drives the probes over USB, serial,
// Ethernet and Bluetooth. There is no device here: each object only keeps what it was last given,
// so that a caller can read back what arrived. A string is kept as the bytes received, as a
// NUL-terminated copy (null when a null pointer arrived).

/// <summary>
/// The 8-byte object that CASDK2.CASDK2Ca200 allocates; its settings live in a block of their own.
/// </summary>
public unsafe struct CASDK2Ca200
{
    public CASDK2Ca200Settings* Settings;
}

public unsafe struct CASDK2Ca200Settings
{
    public int Number;
    public byte* ConnectionString;
    public long Port;
    public int BaudRate;
    public int Type;
    public bool Connected;
    public byte* IpAddress;
    public byte* BtMacAddress;
    public byte* BtName;
}

public unsafe struct CASDK2Cas
{
    public int Number;
    public byte* CaID;
    public bool NoShutterControl;
    public int SyncMode;
    public double SyncFrequency;
    public int DisplayMode;
    public int AveragingMode;
    public int BrightnessUnit;
    public int RemoteMode;
    public int ChannelNO;
    public byte* ChannelID;
    public int SamplingNumber;
    public int ExtlTrgrMeasDelay;
    public bool ExtlTrgrEnable;
    public bool ExtlTrgrForceDisable;
    public int JEITAMeasurementMode;
    public double JEITAFrequency;
    public int JEITASampleCountIndex;
    public int ShutterProbeNo;
    public bool ShutterOpen;
    public int BaudRate;
    public int FlickerProfile;
    public double FlickerStartFrequency;
    public double FlickerEndFrequency;
    public double FlickerFrequencyPitch;
    public uint FlickerAttribsCount;
    public int FlickerDataFormat;
    public uint FlickerDataCount;
    public double* FlickerData1;
    public double* FlickerData2;
    public byte* FlickerFileName;
    public int LEDDspMode;
    public int ColorFlickerMeas;
    public int NegativeValue;
    public int MesSwitch;
    public int WaveformSamplingNumberMode;
    public int WaveformSampleCountIndex;
    public double WaveformFrequency;
    public int WaveformXYZSensor;
    public int WaveformSync;
    public int WaveformSamplingInterval;
    public int WaveformConditionSwitch;
    public int WaveformFilterType;
    public int LPFCutoffFrequency;
    public double VSyncFrequency;
    public int IntegrationMode;
    public int IntegrationTime;
    public int ExternalSignalVoltage;
    public int CutoffFrequencyMode;
    public int CutoffFrequency;
    public int VRRCircuit;
    public double VRRFrequency;
    public int VRRSampleNumber;
    public double VRRTrendInterval;
}

public unsafe struct CASDK2Memory
{
    public int ProbeNo;
    public int ChannelNO;
    public byte* ChannelID;
    public int CHNo;
    public byte* Comment;
    public int Number;
    public byte* FileName;
    public int EndCHNo;
    public int SrcNumber;
    public int DstNumber;
    public int StartCH;
    public int EndCH;
    public int CalibColor;
    public int TargetSensor;
    public int Interpolation;
}

public unsafe struct CASDK2Probe
{
    public byte* ID;
    public int MeasurementType;
    public int RangeMode;
    public int RangeNum;
    public int DisplayMode;
    public int SyncMode;
    public double SyncFrequency;
    public int AveragingMode;
    public int JEITAMeasurementMode;
    public double JEITAFrequency;
    public int JEITASampleCountIndex;
    public int WaveformSamplingNumberMode;
    public int WaveformSampleCountIndex;
    public double WaveformFrequency;
    public int WaveformXYZSensor;
    public int WaveformSync;
    public int WaveformSamplingInterval;
    public int WaveformConditionSwitch;
    public bool SVMFindPeak;
}

public unsafe struct CASDK2Probes
{
    public int Number;
    public byte* ProbeID;
}

public struct CASDK2OutputProbes
{
    public bool AllAdded;
}
