namespace RT_PCB
{
	/// <summary>
	/// Backed by a byte to match the native enum size; member order fixes the values.
	/// </summary>
	public enum T3DModelType : byte
	{
		e3DModelType_Extruded,
		e3DModelType_Generic,
		e3DModelType_Cylinder,
		e3DModelType_Sphere,
		// Names the callers use for these members.
		e3DModelType_Extrude = e3DModelType_Extruded,
	}
}
