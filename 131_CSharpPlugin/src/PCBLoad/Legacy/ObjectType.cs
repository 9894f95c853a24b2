/*
 * Integer identifiers for kinds of legacy PCB-load objects, from meshes and snap planes to boards,
 * nets, pins and pads; 0 means unknown.
 */
namespace CSharpPlugin.PCBLoad.Legacy
{
	internal enum ObjectType : int
	{
		oidUnknown = 0,
		oidNamedObject = 1,
		oidMesh = 2,
		oidSnapObject = 3,
		oidSnapPlane = 4,
		oidObject = 5,
		oidPartPCB = 6,
		oidPartMBA = 7,
		oidComponent = 8,
		oidFootprint = 9,
		oidBody3D = 10,
		oidBoard = 11,
		oidBoardLayer = 12,
		oidPartSTEP = 13,
		oidUni = 14,
		oidCopperPolyVertex = 15,
		oidPCBNet = 16,
		oidPCBNetClass = 17,
		oidConnection = 18,
		oidPhysicalConnection = 19,
		oidPin = 20,
		oidPinMapping = 21,
		oidPad = 22,
	}
}
