/*
 * Imitates the SDK's module functions by writing each argument into the native struct passed in
 * and returning 0. Strings and double arrays are copied into unmanaged memory that the struct then
 * owns until the next call replaces them or Ca200Destruct frees them. The calculation settings
 * land in static fields, and the allocation functions map onto Marshal's HGlobal heap.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Stand-in for the native measuring SDK's module functions that CASDK2Ca200, CASDK2Cas and
/// CASDK2CalculateFunctions call. No device is driven: each function keeps what it is given in the
/// native object (see NativeTypes.cs) and returns the SDK's success status 0. It invents no
/// measurements.
/// </summary>
public static unsafe class NativeModule
{
    /// <summary>
    /// The calculation settings, held by the module and shared by every caller.
    /// </summary>
    public static int FilterType;
    public static double SamplingFrequency;
    public static uint SamplingCount;
    public static double CutoffFrequency;
    public static int Circuit;

    public static void* @new(uint size)
    {
        return (void*)Marshal.AllocHGlobal((int)size);
    }

    public static void delete(void* ptr, uint size)
    {
        Marshal.FreeHGlobal((IntPtr)ptr);
    }

    public static void* Malloc(uint size)
    {
        // Unlike C's malloc, which returns null when memory runs out, this throws
        // OutOfMemoryException from AllocHGlobal.
        return (void*)Marshal.AllocHGlobal((int)size);
    }

    public static void Free(void* ptr)
    {
        Marshal.FreeHGlobal((IntPtr)ptr);
    }

    /// <summary>
    /// Frees the old copy and returns a NUL-terminated copy of the bytes received, or null for a
    /// null pointer.
    /// </summary>
    internal static byte* Keep(byte* old, sbyte* text)
    {
        Free(old);
        if (text == null)
        {
            return null;
        }
        int length = 0;
        while (text[length] != 0)
        {
            length++;
        }
        byte* copy = (byte*)Malloc((uint)length + 1);
        Buffer.MemoryCopy(text, copy, length + 1, length + 1);
        return copy;
    }

    private static double* KeepValues(double* old, double* values, uint count)
    {
        Free(old);
        if (values == null)
        {
            return null;
        }
        long bytes = count * sizeof(double);
        double* copy = (double*)Malloc((uint)bytes);
        Buffer.MemoryCopy(values, copy, bytes, bytes);
        return copy;
    }

    public static CASDK2Ca200* Ca200Construct(CASDK2Ca200* ca200)
    {
        ca200->Settings = (CASDK2Ca200Settings*)Malloc((uint)sizeof(CASDK2Ca200Settings));
        *ca200->Settings = default(CASDK2Ca200Settings);
        return ca200;
    }

    public static void Ca200Destruct(CASDK2Ca200* ca200)
    {
        CASDK2Ca200Settings* settings = ca200->Settings;
        Free(settings->ConnectionString);
        Free(settings->IpAddress);
        Free(settings->BtMacAddress);
        Free(settings->BtName);
        Free(settings);
        ca200->Settings = null;
    }

    /// <summary>
    /// Only sets the flag and returns 0 even with no instrument present, whereas the SDK's
    /// AutoConnect opens the connections and reports an error status when it cannot.
    /// </summary>
    public static int Ca200AutoConnect(CASDK2Ca200* ca200)
    {
        ca200->Settings->Connected = true;
        return 0;
    }

    public static int Ca200AutoDisconnect(CASDK2Ca200* ca200)
    {
        ca200->Settings->Connected = false;
        return 0;
    }

    public static int Ca200SetConfiguration(CASDK2Ca200* ca200, int lNumber, sbyte* strConnecString, long lPort, int lBaudRate, int lType)
    {
        CASDK2Ca200Settings* settings = ca200->Settings;
        settings->Number = lNumber;
        settings->ConnectionString = Keep(settings->ConnectionString, strConnecString);
        settings->Port = lPort;
        settings->BaudRate = lBaudRate;
        settings->Type = lType;
        return 0;
    }

    public static int Ca200Disconnect(CASDK2Ca200* ca200, int lNumber)
    {
        ca200->Settings->Number = lNumber;
        ca200->Settings->Connected = false;
        return 0;
    }

    public static int Ca200DisconnectAll(CASDK2Ca200* ca200)
    {
        ca200->Settings->Connected = false;
        return 0;
    }

    public static int Ca200SetEthernetSetting(CASDK2Ca200* ca200, int lNumber, sbyte* strIpAddress)
    {
        ca200->Settings->Number = lNumber;
        ca200->Settings->IpAddress = Keep(ca200->Settings->IpAddress, strIpAddress);
        return 0;
    }

    public static int Ca200SetBluetoothSetting(CASDK2Ca200* ca200, int lNumber, sbyte* strBtMacAddress, sbyte* strBtName)
    {
        ca200->Settings->Number = lNumber;
        ca200->Settings->BtMacAddress = Keep(ca200->Settings->BtMacAddress, strBtMacAddress);
        ca200->Settings->BtName = Keep(ca200->Settings->BtName, strBtName);
        return 0;
    }

    public static int Ca200SetBluetoothSetting(CASDK2Ca200* ca200, int lNumber, sbyte* strBtMacAddress)
    {
        ca200->Settings->Number = lNumber;
        ca200->Settings->BtMacAddress = Keep(ca200->Settings->BtMacAddress, strBtMacAddress);
        return 0;
    }

    public static int CalcSetFilterType(int lFilterType)
    {
        FilterType = lFilterType;
        return 0;
    }

    public static int CalcSetSamplingCondition(double fFrequency, uint n)
    {
        SamplingFrequency = fFrequency;
        SamplingCount = n;
        return 0;
    }

    public static int CalcSetCutoffFrequency(double fFrequency)
    {
        CutoffFrequency = fFrequency;
        return 0;
    }

    public static int CalcSetCircuit(int lCircuit)
    {
        Circuit = lCircuit;
        return 0;
    }

    public static int CasSendMsr(CASDK2Cas* cas)
    {
        return 0;
    }

    public static int CasReceiveMsr(CASDK2Cas* cas)
    {
        return 0;
    }

    public static int CasSetCaID(CASDK2Cas* cas, int lNumber, sbyte* strID)
    {
        cas->Number = lNumber;
        cas->CaID = Keep(cas->CaID, strID);
        return 0;
    }

    public static int CasCalZero(CASDK2Cas* cas, bool bNoShutterControl)
    {
        cas->NoShutterControl = bNoShutterControl;
        return 0;
    }

    public static int CasCalZero(CASDK2Cas* cas)
    {
        return 0;
    }

    public static int CasPutSyncMode(CASDK2Cas* cas, int newVal1, double newVal2)
    {
        cas->SyncMode = newVal1;
        cas->SyncFrequency = newVal2;
        return 0;
    }

    public static int CasPutSyncMode(CASDK2Cas* cas, double newVal)
    {
        cas->SyncFrequency = newVal;
        return 0;
    }

    public static int CasPutDisplayMode(CASDK2Cas* cas, int newVal)
    {
        cas->DisplayMode = newVal;
        return 0;
    }

    public static int CasPutAveragingMode(CASDK2Cas* cas, int newVal)
    {
        cas->AveragingMode = newVal;
        return 0;
    }

    public static int CasPutBrightnessUnit(CASDK2Cas* cas, int newVal)
    {
        cas->BrightnessUnit = newVal;
        return 0;
    }

    public static int CasPutRemoteMode(CASDK2Cas* cas, int newVal)
    {
        cas->RemoteMode = newVal;
        return 0;
    }

    public static int CasPutChannelNO(CASDK2Cas* cas, int newVal)
    {
        cas->ChannelNO = newVal;
        return 0;
    }

    public static int CasPutChannelID(CASDK2Cas* cas, sbyte* newVal)
    {
        cas->ChannelID = Keep(cas->ChannelID, newVal);
        return 0;
    }

    public static int CasSetChannelID(CASDK2Cas* cas, sbyte* strID)
    {
        cas->ChannelID = Keep(cas->ChannelID, strID);
        return 0;
    }

    public static int CasMeasure(CASDK2Cas* cas, int samplingNumber)
    {
        cas->SamplingNumber = samplingNumber;
        return 0;
    }

    /// <summary>
    /// Returns 0 without measuring, and the struct has no result fields, so nothing measured can be
    /// read back, unlike the SDK's Measure, which takes a reading from the connected instruments.
    /// </summary>
    public static int CasMeasure(CASDK2Cas* cas)
    {
        return 0;
    }

    public static int CasPutExtlTrgrMeasDelay(CASDK2Cas* cas, int newVal)
    {
        cas->ExtlTrgrMeasDelay = newVal;
        return 0;
    }

    public static int CasEnableExtlTrgrMeas(CASDK2Cas* cas, bool bEnable, bool bForceDisable)
    {
        cas->ExtlTrgrEnable = bEnable;
        cas->ExtlTrgrForceDisable = bForceDisable;
        return 0;
    }

    public static int CasSetJEITAFlickerParams(CASDK2Cas* cas, int lMeasurementMode, double fFrequency)
    {
        cas->JEITAMeasurementMode = lMeasurementMode;
        cas->JEITAFrequency = fFrequency;
        return 0;
    }

    public static int CasSetJEITAFlickerParams(CASDK2Cas* cas, double fFrequency, int lSampleCountIndex)
    {
        cas->JEITAFrequency = fFrequency;
        cas->JEITASampleCountIndex = lSampleCountIndex;
        return 0;
    }

    public static int CasSetJEITAFlickerParams(CASDK2Cas* cas, double fFrequency)
    {
        cas->JEITAFrequency = fFrequency;
        return 0;
    }

    public static int CasOpenShutterForProbes(CASDK2Cas* cas, int lProbeNo)
    {
        cas->ShutterProbeNo = lProbeNo;
        cas->ShutterOpen = true;
        return 0;
    }

    public static int CasCloseShutterForProbes(CASDK2Cas* cas, int lProbeNo)
    {
        cas->ShutterProbeNo = lProbeNo;
        cas->ShutterOpen = false;
        return 0;
    }

    public static int CasSetBaudRate(CASDK2Cas* cas, int newVal)
    {
        cas->BaudRate = newVal;
        return 0;
    }

    public static int CasSetCurrentFlickerSensitivityFactorProfile(CASDK2Cas* cas, int profile)
    {
        cas->FlickerProfile = profile;
        return 0;
    }

    public static int CasSetFlickerSensitivityFactorAttribs(CASDK2Cas* cas, int profile, double startFrequency, double endFrequency, double frequencyPitch, uint dataCount)
    {
        cas->FlickerProfile = profile;
        cas->FlickerStartFrequency = startFrequency;
        cas->FlickerEndFrequency = endFrequency;
        cas->FlickerFrequencyPitch = frequencyPitch;
        cas->FlickerAttribsCount = dataCount;
        return 0;
    }

    public static int CasSetFlickerSensitivityFactorData(CASDK2Cas* cas, int profile, uint dataCount, int dataFormat, double* data1, double* data2)
    {
        cas->FlickerProfile = profile;
        cas->FlickerDataFormat = dataFormat;
        cas->FlickerDataCount = dataCount;
        cas->FlickerData1 = KeepValues(cas->FlickerData1, data1, dataCount);
        cas->FlickerData2 = KeepValues(cas->FlickerData2, data2, dataCount);
        return 0;
    }

    public static int CasSetFlickerSensitivityFactorData(CASDK2Cas* cas, int profile, uint dataCount, double* data)
    {
        cas->FlickerProfile = profile;
        cas->FlickerDataCount = dataCount;
        cas->FlickerData1 = KeepValues(cas->FlickerData1, data, dataCount);
        cas->FlickerData2 = KeepValues(cas->FlickerData2, null, 0);
        return 0;
    }

    public static int CasLoadFlickerSensitivityFactorFromFile(CASDK2Cas* cas, int profile, sbyte* strFileName)
    {
        cas->FlickerProfile = profile;
        cas->FlickerFileName = Keep(cas->FlickerFileName, strFileName);
        return 0;
    }

    public static int CasSetLEDDspMode(CASDK2Cas* cas, int lMode)
    {
        cas->LEDDspMode = lMode;
        return 0;
    }

    public static int CasSetColorFlickerMeas(CASDK2Cas* cas, int lNewVal)
    {
        cas->ColorFlickerMeas = lNewVal;
        return 0;
    }

    /// <summary>
    /// Returns 0 and resets nothing, so every value set earlier stays in the struct, while the
    /// SDK's InitSettings returns the instrument's settings to their initial state.
    /// </summary>
    public static int CasInitSettings(CASDK2Cas* cas)
    {
        return 0;
    }

    public static int CasPutNegativeValue(CASDK2Cas* cas, int newVal)
    {
        cas->NegativeValue = newVal;
        return 0;
    }

    public static int CasSetMesSwitch(CASDK2Cas* cas, int newVal)
    {
        cas->MesSwitch = newVal;
        return 0;
    }

    public static int CasSetWaveformParams(CASDK2Cas* cas, int lSamplingNumberMode, int lSampleCountIndex, double fFrequency, int lXYZSensor, int lSync)
    {
        cas->WaveformSamplingNumberMode = lSamplingNumberMode;
        cas->WaveformSampleCountIndex = lSampleCountIndex;
        cas->WaveformFrequency = fFrequency;
        cas->WaveformXYZSensor = lXYZSensor;
        cas->WaveformSync = lSync;
        return 0;
    }

    public static int CasSetWaveformParams(CASDK2Cas* cas, int lSampleCountIndex, int lSamplingInterval, int lXYZSensor)
    {
        cas->WaveformSampleCountIndex = lSampleCountIndex;
        cas->WaveformSamplingInterval = lSamplingInterval;
        cas->WaveformXYZSensor = lXYZSensor;
        return 0;
    }

    public static int CasSetWaveformConditionSwitch(CASDK2Cas* cas, int newVal)
    {
        cas->WaveformConditionSwitch = newVal;
        return 0;
    }

    public static int CasSetWaveformFilterType(CASDK2Cas* cas, int lFilter)
    {
        cas->WaveformFilterType = lFilter;
        return 0;
    }

    public static int CasSetLPFCutoffFrequency(CASDK2Cas* cas, int lLowPassParam)
    {
        cas->LPFCutoffFrequency = lLowPassParam;
        return 0;
    }

    public static int CasDetectEmissionFrequency(CASDK2Cas* cas)
    {
        return 0;
    }

    public static int CasDetectVSync(CASDK2Cas* cas, double newVal)
    {
        cas->VSyncFrequency = newVal;
        return 0;
    }

    public static int CasPutIntegrationMode(CASDK2Cas* cas, int newVal1, int newVal2)
    {
        cas->IntegrationMode = newVal1;
        cas->IntegrationTime = newVal2;
        return 0;
    }

    public static int CasPutIntegrationMode(CASDK2Cas* cas, int newVal1)
    {
        cas->IntegrationMode = newVal1;
        return 0;
    }

    public static int CasPutExternalSignalVoltage(CASDK2Cas* cas, int newVal)
    {
        cas->ExternalSignalVoltage = newVal;
        return 0;
    }

    public static int CasSetCutoffFrequencyMode(CASDK2Cas* cas, int lMode, int lCutoffFrequency)
    {
        cas->CutoffFrequencyMode = lMode;
        cas->CutoffFrequency = lCutoffFrequency;
        return 0;
    }

    public static int CasSetVRRFlickerParams(CASDK2Cas* cas, int lCircuit, double fFrequency, int lSampleNumber)
    {
        cas->VRRCircuit = lCircuit;
        cas->VRRFrequency = fFrequency;
        cas->VRRSampleNumber = lSampleNumber;
        return 0;
    }

    public static int CasSetVRRFlickerTrendInterval(CASDK2Cas* cas, double lInterval)
    {
        cas->VRRTrendInterval = lInterval;
        return 0;
    }
}
