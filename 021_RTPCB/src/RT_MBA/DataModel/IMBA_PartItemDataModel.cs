/*
 * Lets a scene object act as an item of a part by storing and returning the owning part model. It
 * is the type that the scene interfaces' AsPartItemDataModel hands back.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;

[Guid("8342AD5A-072B-40A5-8ED9-8E5A71A4DAD9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_PartItemDataModel
{
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_PartDataModel GetOwnerPart();
  void SetOwnerPart([In, MarshalAs (UnmanagedType.Interface)] IMBA_PartDataModel argValue);  
}
