using System;
using System.Collections.Generic; // List;
using System.Linq;


using System.Windows.Media.Media3D;

using CSharpPlugin.Operations;
using CSharpPlugin.PCBLoad.Board.Utils;
using CSharpPlugin.Utils;


namespace CSharpPlugin.PCBLoad
{
	// модель печатной платы или дочерней СБ (3D-сборки)
	public class PartDesignData : MBACoreObjectDataModel, RT_MBA.DataModel.IMBA_PartDataModel
	{				
		// тип детали - 2D-плата-частьСБ/3D-деталь-частьСБ
		public RT_MBA.Types.TMBAPartType PartType { get; set; }

		// внутренний идентификатор сборки/детали
		public int InternalUID { get; set; }
		
		// единица измерения
		public RT_PCB.TUnit Unit { get; set; }


		// путь к файлу исходной конструкции/детали
		public string DesignFileName { get; set; }
		// путь к рабочей папке, где хранится исходная конструкция/детали
		[Newtonsoft.Json.JsonIgnore]
		public string WorkingDirectory { get; set; }

		// версия C3D, в которой была создана эта деталь
		[Newtonsoft.Json.JsonIgnore]
		public string C3DVersion { get; set; }


		// матрица положения 2D-платы или дочерней СБ
		public SharpDX.Matrix Transform { get; set; }

		// начальное смещение 2D-платы, устанавливается в ноль
		public Board.Items.BoardPoint PCBInitialOffset { get; set; }

		// цепи, стек слоёв, области, отверстия и сопряжения областей детали
		public List<Board.Items.BoardNet> Nets { get; set; }
		/// <summary>
		/// Keyed by an int layer identifier; RemoveAllSelections walks its values, so it must be
		/// set before that call.
		/// </summary>
		public Dictionary<int, Board.Items.BoardLayer> LayerStack { get; set; }
		public List<Board.Items.BoardRegion> BoardRegions { get; set; }
		public List<Board.Items.BoardHole> Holes { get; set; }
		public List<Board.Items.BoardRegionsMate> RegionMates { get; set; }
		// вспомогательная структура данных для выполнения геометрических операций
		[Newtonsoft.Json.JsonIgnore]
		public Geometry2DAccumulator Geometry2D { get; set; }

		// список компонентов, входящих в эту деталь
		public List<MBoardComponent> Components { get; set; }


		// 3D-модели (C3D) компонентов этой детали
		[Newtonsoft.Json.JsonIgnore]
		public Dictionary<uint, byte[]> C3DData { get; set; } = new Dictionary<uint, byte[]>();
		// STEP-модели компонентов этой детали
		[Newtonsoft.Json.JsonIgnore]
		public Dictionary<uint, byte[]> STEPData { get; set; } = new Dictionary<uint, byte[]>();

		// полный путь к документу, из которого эта деталь загружена
		public string ParentDocumentPath { get; set; }
		// полный путь к документу этой детали
		public string DocumentPath { get; set; }
		// полное имя файла проекта, из которого загружен этот документ
		[Newtonsoft.Json.JsonProperty( NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore )]
		public string SourceProjectFileName { get; set; }
		// свойства ECO
		[Newtonsoft.Json.JsonConverter(typeof(Serialization.ConcreteConverter<MBA2ECOProperties>))]
		public RT_MBA.DataModel.IMBA_ECOProperties EcoProps { get; set; }
		// наименование детали
		public string Title { get; set; }
		// обозначение компонента 2D-платы (например, "DD10")
		public string PCBDesignator { get; set; }
		// наименование из атрибута "comment" компонента 2D-платы
		public string PCBTitle { get; set; }


		// видимость детали
		public bool IsVisible { get; set; }
		// блокировка детали
		public bool IsLocked { get; set; }
		// прозрачность детали
		public bool IsTransparent { get; set; }
		// выделена или нет деталь
		[Newtonsoft.Json.JsonIgnore]
		public bool IsSelected { get; set; }

		// координата Z верха 2D-платы
		public float ZTop { get; set; }
		// координата Z низа 2D-платы
		public float ZBottom { get; set; }


		// уникальный идентификатор родительской сборки
		public string ParentMBAUniqueID { get; set; }


		/// <summary>
		/// Nets, LayerStack, BoardRegions and Components are not created here; callers must assign
		/// them before the methods that iterate them.
		/// </summary>
		public PartDesignData( int internalUID )
		{
			InternalUID = internalUID;
			IsVisible = true;
			IsLocked = false;
			IsSelected = false;
			PCBInitialOffset = new Board.Items.BoardPoint( 0, 0, 0 );
       		// Identity keeps a freshly created part at the assembly origin with no rotation until
       		// a real placement is assigned.
       		Transform = SharpDX.Matrix.Identity;
		}


		/// <summary>
		/// Clears selection on the part, its layers, nets and components; throws if any of those
		/// collections is still null.
		/// </summary>
		public void RemoveAllSelections()
		{
			IsSelected = false;
			foreach ( Board.Items.BoardLayer layer in LayerStack.Values )
				{ layer.IsSelected = false; }
			foreach ( Board.Items.BoardNet board in Nets )
				{ board.IsSelected = false; }
			foreach ( MBoardComponent comp in Components )
				{ comp.IsSelected = false; }
		}


		// получить полный путь к документу
		public string GetDocumentPath()						{ return DocumentPath; }
		/// <summary>
		/// Can return null: the property is skipped in JSON when null, so a loaded part may lack
		/// it.
		/// </summary>
		public string GetSourceProjectFileName()			{ return SourceProjectFileName; }

		// сбросить Visibility для всех сущностей сборки
		public void FullResetVisibility ()
		{
			IsVisible = true;
			foreach ( MBoardComponent comp in Components )
				{ comp.IsVisible = true; }
		}
 
		// получить свойства ECO, создав их при отсутствии
		public RT_MBA.DataModel.IMBA_ECOProperties	GetECOProperties()
		{
			// Created lazily so callers always get a non-null object, and the created instance is
			// kept for later calls.
			if ( EcoProps == null )
				{ EcoProps = new MBA2ECOProperties(); }
			return EcoProps;
		}
 
		// получить наименование детали
		public string GetTitle()								{ return Title; }

		// установить полный путь к документу
		public void SetDocumentPath( string argValue )			{ DocumentPath = argValue; }
		/// <summary>
		/// Null here makes the JSON writer omit the property on save.
		/// </summary>
		public void SetSourceProjectFileName( string argValue )	{ SourceProjectFileName = argValue; }
		public void SetTitle( string argValue )					{ Title = argValue; }

		// получить тип детали
		public RT_MBA.Types.TMBAPartType GetPartType()			{ return PartType; }

		// обрабатываем все C3DData и STEPData после всех манипуляций
		// чтобы не болтались модели, которые уже нигде больше не используются
		public void RemoveUnusedModels()
		{
			// Collects every model ID referenced by any generic body of any component; a model
			// shared by several bodies is kept once.
			HashSet<uint> usedUIDs = new HashSet<uint>();

			foreach ( MBoardComponent fullBody in Components )
				{ foreach ( MBoardComponentBodyGeneric bodyGeneric in fullBody.Generics )
					{ usedUIDs.Add( bodyGeneric.ModelID ); }}

			// Keys are gathered first and removed afterwards because removing from a Dictionary
			// while enumerating its Keys throws.
			HashSet<uint> hgit = new HashSet<uint>();
			foreach ( uint sssKey in C3DData.Keys )
				{ if ( ! usedUIDs.Contains( sssKey ) ) { hgit.Add( sssKey ); } }
			foreach( uint uid in hgit )
				{ C3DData.Remove( uid ); }
			// The same set is reused for the STEP pass, so it must be emptied to avoid deleting
			// keys taken from C3DData.
			hgit.Clear();
			foreach ( uint sssKey in STEPData.Keys )
				{ if ( ! usedUIDs.Contains( sssKey ) ) { hgit.Add( sssKey ); } }
			foreach( uint uid in hgit )
				{ STEPData.Remove( uid ); }
		}

		// формируем коллекцию Placements для компонентов
		public PlacementsCollection GetComponentsPlacements()
		{
			// Tagged with this part's ID so the collection can be matched back to its owner.
			PlacementsCollection placements 
				= new PlacementsCollection( PlacementsCollection.TransformsOwners.Components, InternalUID );

			foreach ( MBoardComponent component in Components )
			{
				// Dictionary Add throws if two components share an InternalUID, so component IDs
				// must be unique within the part.
				placements.Placements.Add( component.InternalUID, component.Transform );
			}
			return placements;
		}


		// формируем данные по компонентам детали
		public RT_MBA.DataModel.IMBA_ArrayList GetComponents()
		{
			List<RT_MBA.DataModel.IMBA_ComponentDataModel>	compsSubAssemblyList	= new List<RT_MBA.DataModel.IMBA_ComponentDataModel>();

			foreach ( MBoardComponent component in Components )
			{
				MBA2ComponentPCBParamsDataModel	pcbCompData = new MBA2ComponentPCBParamsDataModel();
				MBA2FootprintDataModel		footprintData = new MBA2FootprintDataModel ();
				MBA2ComponentDataModel	pcbCompsDataModel = new MBA2ComponentDataModel();


				F3Dutils.TVecI2 pos2; double rotation;
				// Position comes out in board coordinates and rotation in degrees normalized to
				// 0..360.
				component.GetIntPlacement( out pos2, out rotation );
				pcbCompData.SetLocation ( pos2 );
				pcbCompData.SetRotation ( rotation );
				pcbCompData.SetDesignator( component.SourceDesignator );
				pcbCompData.SetComponentID ( component.SourceUniqueId );
				// Component ID and schematic ID are both filled from SourceUniqueId.
				pcbCompData.SetSchematicID ( component.SourceUniqueId );
				pcbCompData.SetHierarchicalPath ( component.SourceHierarchicalPath );
				pcbCompData.SetComment ( component.Comment );

				pcbCompData.SetLogicalDesignator ( component.Designator );
				pcbCompData.SetLayerID ( component.LayerID );
				pcbCompData.SetDescription ( component.Description );

				pcbCompData.SetLibraryName ( component.ComponentLibraryName );
				pcbCompData.SetLibraryItemID ( component.LibraryItemID );
				pcbCompData.SetVaultGUID ( component.VaultGUID );
				pcbCompData.SetItemGUID ( component.ItemGUID );
				pcbCompData.SetItemRevisionGUID ( component.ItemRevisionGUID );
				pcbCompData.SetKind ( component.Kind );

				pcbCompData.SetPCBHandle ( component.UniqueIdHandle );

				// Falls back to the component vault only when a footprint revision GUID exists;
				// with neither, the vault stays null.
				footprintData.SetVaultGUID( component.FootprintVaultGUID ?? ( !string.IsNullOrEmpty( component.FootprintItemRevisionGUID ) ? component.VaultGUID : null ) );
				footprintData.SetItemGUID( component.FootprintItemGUID );
				footprintData.SetItemRevisionGUID( component.FootprintItemRevisionGUID );
				footprintData.SetLibraryName( component.SourceFootprintLibrary );
				footprintData.SetName( component.FootprintName );
				footprintData.SetDescription( component.FootprintDescription );

				// параметры компонента
				if ( component.Parameters != null )
				{
					// Built only when the component has parameters, so components without them
					// export no parameter list.
					MBAParameterList parameterList = new MBAParameterList();
					foreach ( Board.Items.ItemParameter parameter in component.Parameters )
						{ parameterList.Add( new MBAParameter( parameter.Name, parameter.Value ) ); }
					pcbCompsDataModel.ParameterList = parameterList;
				}

				pcbCompsDataModel.SetPCBParams ( pcbCompData );
				pcbCompsDataModel.SetFootprint ( footprintData );
				compsSubAssemblyList.Add ( pcbCompsDataModel );
			}

			// An empty Components list yields an empty array, not null.
			return new MBA2ArrayList ( compsSubAssemblyList ) as RT_MBA.DataModel.IMBA_ArrayList;
		}
		public string GetPartID() { return InternalUID.ToString(); }

		// получить ссылку на конкретный Компонент
		public MBoardComponent GetComponent( int componentInternalUID )
		{
			foreach( MBoardComponent board in Components )
			{
				if ( board.InternalUID == componentInternalUID )
				{
					return board;
				}
			}
			// Null means no component with that ID; callers must check.
			return null;
		}

		// определить выбранные 3D-компоненты
		public List<Selection> GetSelectedComponents()
		{
			List<Selection>  selectedComponents = new List<Selection>();

			foreach ( MBoardComponent component in Components )
			{
				if ( component.IsSelected )
				{
					Selection selection		= new Selection();
					selection.TypeOfSelection	= Selection.SelectionType.COMPONENT;

					// Selection refers to the component through the ID of this part and the
					// component's own ID.
					selection.SuperassemblyUID	= InternalUID;
					selection.ComponentUID		= component.InternalUID;

					selectedComponents.Add ( selection );
				}
			}

			return selectedComponents;
		}


		// получить имя детали (например, "DD4 - ICP-1 (файл)")
		public string GetName()
		{
			string pcb_name = string.Empty;

			// Example: designator "DD4", title "ICP-1", file "a.pcb" gives "DD4 - ICP-1 (a.pcb)";
			// with neither, just the file name.
			if ( !string.IsNullOrWhiteSpace ( PCBDesignator ) )
				{ pcb_name += PCBDesignator; }

			if ( !string.IsNullOrWhiteSpace ( PCBTitle ) )
			{
				// The separator is added only when a designator precedes the title.
				if ( !string.IsNullOrEmpty ( pcb_name ) ) { pcb_name += " - "; }
				pcb_name += PCBTitle;
			}

			if ( !string.IsNullOrEmpty ( pcb_name ) ) { pcb_name = pcb_name + " (" + DesignFileName + ")" ; }
			else { pcb_name = DesignFileName ; }
			return pcb_name;
		}




		// получить полное имя документа, из которого загружена эта деталь
		public string GetParentDocumentPath()
			{ return ParentDocumentPath; }
 
		// установить полное имя документа, из которого загружена эта деталь
		public void SetParentDocumentPath( string argValue )
			{ ParentDocumentPath = argValue; }


		/// <summary>
		/// Not saved to JSON; it must be rebuilt with ResetRegionsHelper after loading or after
		/// BoardRegions changes.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public Board.Utils.Regions.RegionsHelper RegionsHelper
		{
			get;
			private set;
		}

		public void ResetRegionsHelper()
		{
			// The helper is built from the current BoardRegions list.
			RegionsHelper = new Board.Utils.Regions.RegionsHelper( BoardRegions );
		}

		public void UpdateComponentUIDs( Dictionary<int, int> newComponentsUIDsTable )
		{
			foreach ( MBoardComponent component in Components )
			{
				// Components missing from the table keep their ID; each is looked up by its old ID
				// only once, so chained renames are not followed.
				if ( newComponentsUIDsTable.ContainsKey( component.InternalUID ) )
				{
					component.InternalUID = newComponentsUIDsTable[ component.InternalUID ];;
				}
			}
		}

		// получить ссылку на конкретную область
		public Board.Items.BoardRegion GetRegion( int regionUID )
		{
			foreach( Board.Items.BoardRegion region in BoardRegions )
			{
				if ( region.InternalUID == regionUID )
				{
					return region;
				}
			}
			// Null means no region with that ID.
			return null;
		}



		// получить тип объекта MBAObject
		public override RT_MBA.Types.TMBAObjectKind GetObjectKind() { return RT_MBA.Types.TMBAObjectKind.ePart ; }


		public bool HasC3DData()
		{
			foreach( uint key in C3DData.Keys )
			{
				// Entries with null or empty arrays do not count as model data.
				if ( C3DData[ key ] != null && C3DData[ key ].Length > 0 )
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Only acts when both parts are 3D parts; otherwise nothing changes.
		/// </summary>
		public void ImportGeometryFromStepPart( PartDesignData sourseStepPart )
		{
			if ( GetPartType() != RT_MBA.Types.TMBAPartType.e3DPart )
			{
				return;
			}
			if ( sourseStepPart.GetPartType() != RT_MBA.Types.TMBAPartType.e3DPart )
			{
				return;
			}
			
			// Assumes each 3D part holds at least one component with at least one generic body;
			// indexing element 0 throws otherwise.
			DesignFileName = sourseStepPart.DesignFileName;
			WorkingDirectory = sourseStepPart.WorkingDirectory;
			C3DVersion = sourseStepPart.C3DVersion;

			// Components
			Components[ 0 ].ImportGeometryFromStepPart( sourseStepPart.Components[ 0 ] );

			// non-Geometry
			DocumentPath = sourseStepPart.DocumentPath;
			Title = sourseStepPart.Title;
			PCBDesignator = sourseStepPart.PCBDesignator;
			PCBTitle = sourseStepPart.PCBTitle;
			ParentMBAUniqueID = sourseStepPart.ParentMBAUniqueID;

			// Geometry
			ZTop = sourseStepPart.ZTop;
			ZBottom = sourseStepPart.ZBottom;

			// 3D & STEPs
			C3DData.Clear();
			foreach ( uint key in sourseStepPart.C3DData.Keys )
			{
				// Each byte array is copied so the two parts never share a buffer.
				C3DData.Add( key, new List<byte>( sourseStepPart.C3DData[ key ] ).ToArray() );
			}
			STEPData.Clear();
			foreach ( uint key in sourseStepPart.STEPData.Keys )
			{
				STEPData.Add( key, new List<byte>( sourseStepPart.STEPData[ key ] ).ToArray() );
			}
		}
	}
}
