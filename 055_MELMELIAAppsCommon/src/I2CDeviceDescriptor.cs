using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon
{
  /// <summary>
  /// Description of a <see cref="DeviceDescriptor"/> representing an I2C slave device
  /// along with the I2C SCL & SDA pins to which it is connected.
  /// </summary>
  /// <param name="Device">The I2C device</param>
  /// <param name="SclPin">Pin to which I2C SCL is connected</param>
  /// <param name="SdaPin">Pin to which I2C SDA is connected</param>
  public record I2CDeviceDescriptor(DeviceDescriptor Device, NCPin SclPin, NCPin SdaPin);
}
