/*
 * Links a part number string to the id of a device file. The constructor rejects an id below 1 and
 * a null or empty number, and ToEntity copies both values into a PartEntity.
 */
using System;
using MELMELIA.Library.DataAccess;

namespace MELMELIA.Library
{
  public class PartNumber
  {
    public long DeviceFileId { get; }
    public string Number { get; }

    public PartNumber(long deviceFileId, string number)
    {
      // Ids start at 1, so 0 and negative values are rejected.
      if (deviceFileId < 1)
      {
        throw new ArgumentOutOfRangeException(nameof(deviceFileId));
      }
      if (number == null)
      {
        throw new ArgumentNullException(nameof(number));
      }
      if (number.Length == 0)
      {
        throw new ArgumentException("Invalid part number", nameof(number));
      }

      this.DeviceFileId = deviceFileId;
      this.Number = number;
    }

    /// <summary>
    /// FileId comes from DeviceFileId and PartName from Number.
    /// </summary>
    internal PartEntity ToEntity()
    {
      var entity = new PartEntity()
      {
        FileId = DeviceFileId,
        PartName = Number,
      };

      return entity;
    }
  }
}
