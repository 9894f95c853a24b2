using ProtoBuf;

namespace MELMELIA.ProjectClasses
{
	/// <summary>
	/// Per board settings used in clusters. This has to be a value type for other reasons, hence the "public {get; set;}" silliness
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public struct ExternalBoardConfig
	{
		/// <summary>
		/// Protobuf field numbers are the stored format; renumbering or reusing one breaks reading
		/// existing project data.
		/// </summary>
		[ProtoMember(1)]
		public bool UseInConnTest { get; set; }
		[ProtoMember(2)]
		public bool Enabled { get; set; }
		[ProtoMember(3)]
		public bool AllowSettingsOverride { get; set; }
		[ProtoMember(4)]
		public bool ShowDebugOutput { get; set; }
	}
}
