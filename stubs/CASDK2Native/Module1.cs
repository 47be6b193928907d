/// <summary>
/// Stand-in for the native measuring SDK's module functions that CASDK2Memory, CASDK2Probe,
/// CASDK2Probes and CASDK2OutputProbes call. Like NativeModule, each keeps what it is given in the
/// native object and returns the success status 0; no device is driven.
/// </summary>
public static unsafe class Module1
{
    public static int CASDK2Memory_put_ChannelNO(CASDK2Memory* memory, int lProbeNo, int newVal)
    {
        memory->ProbeNo = lProbeNo;
        memory->ChannelNO = newVal;
        return 0;
    }

    public static int CASDK2Memory_put_ChannelNO(CASDK2Memory* memory, int newVal)
    {
        memory->ChannelNO = newVal;
        return 0;
    }

    public static int CASDK2Memory_put_ChannelID(CASDK2Memory* memory, int lProbeNo, sbyte* newVal)
    {
        memory->ProbeNo = lProbeNo;
        memory->ChannelID = NativeModule.Keep(memory->ChannelID, newVal);
        return 0;
    }

    public static int CASDK2Memory_put_ChannelID(CASDK2Memory* memory, sbyte* newVal)
    {
        memory->ChannelID = NativeModule.Keep(memory->ChannelID, newVal);
        return 0;
    }

    public static int CASDK2Memory_SetChannelID(CASDK2Memory* memory, int lProbeNo, int lCHNo, sbyte* strID)
    {
        memory->ProbeNo = lProbeNo;
        memory->CHNo = lCHNo;
        memory->ChannelID = NativeModule.Keep(memory->ChannelID, strID);
        return 0;
    }

    public static int CASDK2Memory_SetChannelID(CASDK2Memory* memory, sbyte* strID)
    {
        memory->ChannelID = NativeModule.Keep(memory->ChannelID, strID);
        return 0;
    }

    public static int CASDK2Memory_CopyToFile(CASDK2Memory* memory, int lNumber, sbyte* strFileName)
    {
        memory->Number = lNumber;
        memory->FileName = NativeModule.Keep(memory->FileName, strFileName);
        return 0;
    }

    public static int CASDK2Memory_CopyFromFile(CASDK2Memory* memory, int lNumber, sbyte* strFileName)
    {
        memory->Number = lNumber;
        memory->FileName = NativeModule.Keep(memory->FileName, strFileName);
        return 0;
    }

    public static int CASDK2Memory_SetChannelCmt(CASDK2Memory* memory, int lProbeNo, int lCHNo, sbyte* newVal)
    {
        memory->ProbeNo = lProbeNo;
        memory->CHNo = lCHNo;
        memory->Comment = NativeModule.Keep(memory->Comment, newVal);
        return 0;
    }

    public static int CASDK2Memory_InitMemChannelData(CASDK2Memory* memory, int lNumber, int lProbe)
    {
        memory->Number = lNumber;
        memory->ProbeNo = lProbe;
        return 0;
    }

    public static int CASDK2Memory_InitColorRefData(CASDK2Memory* memory, int lNumber, int lProbe)
    {
        memory->Number = lNumber;
        memory->ProbeNo = lProbe;
        return 0;
    }

    public static int CASDK2Memory_GetMemoryStatusOfAllCH(CASDK2Memory* memory, int lProbeNo, int lEndCHNo)
    {
        memory->ProbeNo = lProbeNo;
        memory->EndCHNo = lEndCHNo;
        return 0;
    }

    public static int CASDK2Memory_GetMemoryStatusOfAllCH(CASDK2Memory* memory, int lEndCHNo)
    {
        memory->EndCHNo = lEndCHNo;
        return 0;
    }

    public static int CASDK2Memory_InitMemChannelDataND(CASDK2Memory* memory, int lNumber)
    {
        memory->Number = lNumber;
        return 0;
    }

    public static int CASDK2Memory_CopyMemChannelDataND(CASDK2Memory* memory, int lSrcNumber, int lDstNumber)
    {
        memory->SrcNumber = lSrcNumber;
        memory->DstNumber = lDstNumber;
        return 0;
    }

    public static int CASDK2Memory_SetMultiChannel(CASDK2Memory* memory, int lStartCH, int lEndCH)
    {
        memory->StartCH = lStartCH;
        memory->EndCH = lEndCH;
        return 0;
    }

    public static int CASDK2Memory_SetMultiChannel(CASDK2Memory* memory, sbyte* strComment)
    {
        memory->Comment = NativeModule.Keep(memory->Comment, strComment);
        return 0;
    }

    public static int CASDK2Memory_SetMultiCalibColor(CASDK2Memory* memory, int lClr, int lTargetSensor)
    {
        memory->CalibColor = lClr;
        memory->TargetSensor = lTargetSensor;
        return 0;
    }

    public static int CASDK2Memory_SetChannelInterpolation(CASDK2Memory* memory, int lInterpolation)
    {
        memory->Interpolation = lInterpolation;
        return 0;
    }

    public static int CASDK2Probe_put_ID(CASDK2Probe* probe, sbyte* newVal)
    {
        probe->ID = NativeModule.Keep(probe->ID, newVal);
        return 0;
    }

    public static int CASDK2Probe_SetMeasurementRange(CASDK2Probe* probe, int lMeasurementType, int lRangeMode, int lRangeNum)
    {
        probe->MeasurementType = lMeasurementType;
        probe->RangeMode = lRangeMode;
        probe->RangeNum = lRangeNum;
        return 0;
    }

    public static int CASDK2Probe_put_DisplayMode(CASDK2Probe* probe, int newVal)
    {
        probe->DisplayMode = newVal;
        return 0;
    }

    public static int CASDK2Probe_put_SyncMode(CASDK2Probe* probe, int newVal1, double newVal2)
    {
        probe->SyncMode = newVal1;
        probe->SyncFrequency = newVal2;
        return 0;
    }

    public static int CASDK2Probe_put_AveragingMode(CASDK2Probe* probe, int newVal)
    {
        probe->AveragingMode = newVal;
        return 0;
    }

    /// <summary>
    /// Returns 0 and leaves every field of the probe struct as it was, so values read back
    /// afterwards are still the last ones set, whereas the SDK resets the probe's settings.
    /// </summary>
    public static int CASDK2Probe_InitSettings(CASDK2Probe* probe)
    {
        return 0;
    }

    public static int CASDK2Probe_SetJEITAFlickerParams(CASDK2Probe* probe, int lMeasurementMode, double fFrequency)
    {
        probe->JEITAMeasurementMode = lMeasurementMode;
        probe->JEITAFrequency = fFrequency;
        return 0;
    }

    public static int CASDK2Probe_SetJEITAFlickerParams(CASDK2Probe* probe, double fFrequency, int lSampleCountIndex)
    {
        probe->JEITAFrequency = fFrequency;
        probe->JEITASampleCountIndex = lSampleCountIndex;
        return 0;
    }

    public static int CASDK2Probe_SetJEITAFlickerParams(CASDK2Probe* probe, double fFrequency)
    {
        probe->JEITAFrequency = fFrequency;
        return 0;
    }

    /// <summary>
    /// Answers 0 for every probe without asking any device, while in the SDK the answer depends on
    /// the connected probe.
    /// </summary>
    public static int CASDK2Probe_IsWaveformSupported(CASDK2Probe* probe)
    {
        return 0;
    }

    /// <summary>
    /// Likewise a fixed 0, whatever probe is connected.
    /// </summary>
    public static int CASDK2Probe_IsExpandedSamplingNumberSupported(CASDK2Probe* probe)
    {
        return 0;
    }

    public static int CASDK2Probe_SetWaveformParams(CASDK2Probe* probe, int lSamplingNumberMode, int lSampleCountIndex, double fFrequency, int lXYZSensor, int lSync)
    {
        probe->WaveformSamplingNumberMode = lSamplingNumberMode;
        probe->WaveformSampleCountIndex = lSampleCountIndex;
        probe->WaveformFrequency = fFrequency;
        probe->WaveformXYZSensor = lXYZSensor;
        probe->WaveformSync = lSync;
        return 0;
    }

    public static int CASDK2Probe_SetWaveformParams(CASDK2Probe* probe, int lSampleCountIndex, int lSamplingInterval, int lXYZSensor)
    {
        probe->WaveformSampleCountIndex = lSampleCountIndex;
        probe->WaveformSamplingInterval = lSamplingInterval;
        probe->WaveformXYZSensor = lXYZSensor;
        return 0;
    }

    public static int CASDK2Probe_SetWaveformConditionSwitch(CASDK2Probe* probe, int newVal)
    {
        probe->WaveformConditionSwitch = newVal;
        return 0;
    }

    public static int CASDK2Probe_SetSVMFindPeakMode(CASDK2Probe* probe, bool bEnable)
    {
        probe->SVMFindPeak = bEnable;
        return 0;
    }

    public static int CASDK2Probes_SetProbeID(CASDK2Probes* probes, int lNumber, sbyte* strID)
    {
        probes->Number = lNumber;
        probes->ProbeID = NativeModule.Keep(probes->ProbeID, strID);
        return 0;
    }

    public static int CASDK2OutputProbes_AddAll(CASDK2OutputProbes* outputProbes)
    {
        outputProbes->AllAdded = true;
        return 0;
    }

    public static int CASDK2OutputProbes_RemoveAll(CASDK2OutputProbes* outputProbes)
    {
        outputProbes->AllAdded = false;
        return 0;
    }
}
