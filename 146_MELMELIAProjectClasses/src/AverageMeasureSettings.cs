/*
 * Holds the settings for an averaged measurement: a lower and an upper threshold and how many
 * measurements to average. The channel and peripheral type are kept by the base class. The copy
 * constructor copies all three values from another instance.
 */
using MELMELIA.ProjectClasses.ExternalHardware;

namespace MELMELIA.ProjectClasses
{
    public class AverageMeasureSettings : MeasureSettings
    {
        public float MinThreshold { get; }
        public float MaxThreshold { get; }
        public int NumAvgMeasures { get; }

        public AverageMeasureSettings(int channel, float minThreshold, float maxThreshold, int numAverages, PeripheralType type) : base(channel, type)
       {
           MinThreshold = minThreshold;
           MaxThreshold = maxThreshold;
           NumAvgMeasures = numAverages;
       }

       public AverageMeasureSettings(AverageMeasureSettings other) : base(other)
       {
           MinThreshold = other.MinThreshold;
           MaxThreshold = other.MaxThreshold;
           NumAvgMeasures = other.NumAvgMeasures;
       }
    }
}
