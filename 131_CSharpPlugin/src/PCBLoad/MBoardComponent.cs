using System;
using System.Collections.Generic;
using System.Text;

using SharpDX;

using RT_PCB;
using RT_MBA.Types;
using CSharpPlugin.PCBLoad.Board.Items;
using CSharpPlugin.PCBLoad.Board.Utils;


namespace CSharpPlugin.PCBLoad
{
	/// <summary>
	/// A placed component with its bodies, placement matrix and identity data taken from the source
	/// board.
	/// </summary>
	public class MBoardComponent
	{
		// параметры компонента платы
		public List<ItemParameter> Parameters { get; set; }

		// тела компонента - цилиндры
		public List<MBoardComponentBodyCylinder> Cylinders { get; set; }
		// тела компонента - сферы
		public List<MBoardComponentBodySphere> Spheres { get; set; }
		// тела компонента - Extruded
		public List<MBoardComponentBodyExtruded> Extrudes { get; set; }
		// тела компонента - 3D-модели
		public List<MBoardComponentBodyGeneric> Generics { get; set; }


		// матрица преобразования 3D-модели компонента
		public Matrix Transform { get; set; }

		// внутренний идентификатор 3D-компонента
		public int InternalUID { get; set; }
		// имя узла в дереве
		public string TreeNodeName { get; set; }
		// сторона размещения компонента
		public TComponentPlacementType ComponentPlacementType { get; set; }


		// видимость
		public bool IsVisible { get; set; }
		// блокировка, чтобы случайно не шевельнуть
		public bool IsLocked { get; set; }
		// прозрачность
		public bool IsTransparent { get; set; }
		// исходные координаты и вращение 3D-компонента - как в 2D-плате - до перемещения и вращения
		[Newtonsoft.Json.JsonIgnore]
		public BoardPoint OriginalPosition { get; set; }
		/// <summary>
		/// Not serialized, so after loading it holds the default value until set again.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public double OriginalRotation { get; set; }


		// обозначение компонента
		public string Designator { get; set; }
		// исходное обозначение компонента в 2D-плате
		public string SourceDesignator { get; set; }
		// идентификатор компонента из 2D-платы
		public string SourceUniqueId { get; set; }
		// иерархический путь компонента из 2D-платы
		[Newtonsoft.Json.JsonProperty( NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore )]
		public string SourceHierarchicalPath { get; set; }
		// комментарий компонента из 2D платы
		public string Comment { get; set; }
		// описание компонента
		public string Description { get; set; }


		// имя посадочного места
		public string FootprintName { get; set; }
		// описание посадочного места
		public string FootprintDescription { get; set; }
		// библиотека посадочного места
		public string SourceFootprintLibrary { get; set; }


		// имя компонента в библиотеке
		public string ComponentLibraryName { get; set; }
		// идентификатор элемента библиотеки
		public string LibraryItemID { get; set; }


		// GUID хранилища компонента
		public string VaultGUID { get; set; }
		// GUID элемента библиотеки
		public string ItemGUID { get; set; }
		// GUID ревизии элемента библиотеки
		public string ItemRevisionGUID { get; set; }

		// GUID хранилища, где размещен Footprint
		[Newtonsoft.Json.JsonProperty( NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore )]
		public string FootprintVaultGUID { get; set; }
		/// <summary>
		/// Unlike FootprintVaultGUID, these two are written to JSON even when null.
		/// </summary>
		public string FootprintItemGUID { get; set; }
		public string FootprintItemRevisionGUID { get; set; }


		// идентификатор слоя компонента
		public int LayerID { get; set; }
		// вид компонента
		public RT_Workspace.TComponentKind Kind { get; set; }
		// внутренний идентификатор области
		public int InternalRegionUID { get; set; }
		// идентификатор компонента в 2D-плате
		public string UniqueIdHandle { get; set; }

		// выделен или нет компонент
		[Newtonsoft.Json.JsonIgnore]
		public bool IsSelected { get; set; }



		/// <summary>
		/// Parameterless constructor for deserialization; body lists and Transform are left unset.
		/// </summary>
		public MBoardComponent() { }


		// создание из компонента 2D-платы
		public MBoardComponent( int internalUID, IPCB_FullComponent pcbComponent )
		{
			// получаем Footprint
			IPCB_Component pcbFPComponent = pcbComponent.GetFootprint();


			// свойства IPCB_FullComponent (компонент в полном 2D-чертеже)
			Designator = pcbComponent.GetDesignator ();
			// Designator and comment come from the full component, the rest below from its
			// footprint.
			Comment = pcbComponent.GetComment ();

			// свойства IPCB_Component (компонент в 2D-плате)
			SourceDesignator = pcbFPComponent.GetState_SourceDesignator();
			SourceUniqueId = pcbComponent.GetComponentID();
			SourceHierarchicalPath = pcbFPComponent.GetState_SourceHierarchicalPath ();
			FootprintName = pcbFPComponent.GetState_Pattern ();
			FootprintDescription = pcbFPComponent.GetState_FootprintDescription ();
			SourceFootprintLibrary = pcbFPComponent.GetState_SourceFootprintLibrary ();


			// Description
			Description = pcbComponent.GetDescription ();
			// LibraryName
			ComponentLibraryName = pcbComponent.GetLibraryName ();
			// LibraryItemID
			LibraryItemID = pcbComponent.GetLibraryItemID ();
			// VaultGUID
			VaultGUID = pcbComponent.GetVaultGUID ();
			// ItemGUID
			ItemGUID = pcbComponent.GetItemGUID ();
			// ItemRevisionGUID
			ItemRevisionGUID = pcbComponent.GetRevisionGUID ();


			// FootprintVaultGUID
			FootprintVaultGUID = pcbFPComponent.GetState_VaultGUID ();
			// FootprintItemGUID
			FootprintItemGUID = pcbFPComponent.GetState_ItemGUID ();
			// FootprintItemRevisionGUID
			FootprintItemRevisionGUID = pcbFPComponent.GetState_ItemRevisionGUID ();


			// LayerID
			LayerID = new PCB.V7_Layer ( pcbFPComponent.GetState_V7Layer() ).ToInteger_ForSave();
			// Kind
			Kind = pcbFPComponent.GetState_ComponentKind();


			// ID of Element
			UniqueIdHandle = pcbFPComponent.GetState_Handle ();


			// параметры компонента
			if ( pcbFPComponent is IPCB_PrimitiveParameters )
			{
				// Parameters stays null when the footprint exposes no parameters; GetComponents in
				// the part relies on this check.
				IPCB_PrimitiveParameters rootParams = pcbFPComponent as IPCB_PrimitiveParameters;

				Parameters = new List<ItemParameter>();

				for ( int i = 0; i < rootParams.Count(); i ++ )
				{
					IPCB_Parameter param = rootParams.GetParameterByIndex( i );
					Parameters.Add( new ItemParameter ( param.GetName(), param.GetValue() ) );
				}
			}


			// общая инициализация
			Preinit( internalUID );
		}


		// создание из тела компонента 2D-платы - ComponentBody
		public MBoardComponent( int internalUID, IPCB_ComponentBody pcbComponentBody )
		{
			// Only the handle is taken from the body; other identity fields remain null.
			UniqueIdHandle = pcbComponentBody.GetState_Handle();


			// общая инициализация
			Preinit( internalUID );
		}


		public MBoardComponent( int internalUID ) 
		{
			// общая инициализация
			Preinit( internalUID );
		}


		// общая инициализация для всех конструкторов
		private void Preinit( int internalUID )
		{
			// создаем списки тел компонента
			Cylinders 			= new List<MBoardComponentBodyCylinder>();
			Spheres 			= new List<MBoardComponentBodySphere>();
			Extrudes 			= new List<MBoardComponentBodyExtruded>();
			Generics 			= new List<MBoardComponentBodyGeneric>();


       			// Identity places the component at the part origin with no rotation.
       			Transform 			= Matrix.Identity;


			InternalUID 			= internalUID;
			InternalRegionUID 		= 0;
			IsVisible 			= true;
			IsLocked 			= false;
			IsSelected 			= false;
		}


		// установить внутренний идентификатор области
		public void SetRegion( int internalRegionUID ) { InternalRegionUID = internalRegionUID; }


		// получить положение и угол поворота из матрицы преобразования;
		// знак угла определяется по знаку компоненты Z кватерниона
		public void GetPlacement( out float x, out float y, out double rotation )
		{
			Vector3 v;
			Quaternion r;

			// Scale is discarded; only rotation and translation are used.
			Transform.Decompose( out Vector3 _, out r, out v );

			x = v.X;
			y = v.Y;
			// Quaternion Angle is never negative, so the direction is taken from the sign of Z;
			// this assumes rotation about Z only.
			rotation = r.Angle;

			if ( r.Z < 0f ) { rotation = - rotation; }
		}


		// определить 2D-позицию компонента
		public F3Dutils.TVecI2 GetIntPlacement()
		{
			F3Dutils.TVecI2 v2;
			double rotation;

			GetIntPlacement( out v2, out rotation );

			return v2;
		}


		// определить 2D-координаты и угол поворота компонента
		public void GetIntPlacement( out F3Dutils.TVecI2 pos, out double rotation )
		{
			float x, y;
			double rot;

			GetPlacement( out x, out y, out rot );

			// Converts radians to degrees before rounding.
			rotation = BoardUtils.RadToDeg( rot );


			// округляем угол до тысячных градуса и приводим к диапазону 0..360
			int rotation_mdeg = rotation > 0.0 ?
						( int ) ( rotation * 1000.0 + 0.5 ) :
						( int ) ( rotation * 1000.0 - 0.5 );

			// Example: -90.0004 degrees rounds to -90000 and wraps to 270000, giving 270.0.
			rotation_mdeg %= 360000;
			if ( rotation_mdeg < 0 )
				{ rotation_mdeg += 360000; }

			rotation = 0.001 * rotation_mdeg;

			// Model units are millimetres; 39.37007874 mils per mm converts them, e.g. 1 mm
			// becomes 39.37 mils before conversion to board coordinates.
			pos.x = BoardUtils.MilsToCoord( 39.37007874015748 * x ); // /0,0254
			pos.y = BoardUtils.MilsToCoord( 39.37007874015748 * y ); // /0,0254
		}


		// применить матрицу трансфромации
		public void ApplyTransform( float x, float y, float rotation )
		{
			// Matrix order matters: rotate about Z first, then translate, so the offset is not
			// rotated.
			Transform = Transform * Matrix.RotationZ ( rotation );
			Transform = Transform * Matrix.Translation( x, y, 0.0f );
		}


		// получить обратную матрицу трансфромации
		public Matrix GetInvertedTransform()
		{
			// A singular matrix, such as zero scale, cannot be properly inverted.
			Matrix invertedTransform = Matrix.Invert ( Transform );
			return invertedTransform;
		}


		// добавить тела другого компонента
		public void Append ( MBoardComponent appendedBCB )
		{
			// Bodies are shared by reference, not copied, so later changes to them show in both
			// components.
			Cylinders.AddRange ( appendedBCB.Cylinders ); Spheres.AddRange ( appendedBCB.Spheres );
			Extrudes.AddRange ( appendedBCB.Extrudes ); Generics.AddRange ( appendedBCB.Generics );
		}


		// получение имени 3D-компонента платы из разных составляющих имени
		public string GetComponentName()
		{
			StringBuilder componentName = new StringBuilder();

			// сформировать наименование 3D-компонента
			if ( !string.IsNullOrWhiteSpace ( Designator ) )
				{ componentName.Append( Designator ); }

			if ( !string.IsNullOrWhiteSpace ( Comment ) )
			{
				if ( componentName.Length > 0 )
				{
					componentName.Append ( " - " );
				}

				componentName.Append ( Comment );
			}

			if ( !string.IsNullOrWhiteSpace( FootprintName ) )
			{
				if ( componentName.Length > 0 )
					{ componentName.AppendFormat ( " ({0})", FootprintName ); }
				else
					{ componentName.Append ( FootprintName ); }
			}

			// Falls back to the tree node name only when designator, comment and footprint name
			// are all blank.
			if ( componentName.Length == 0 )
				{ componentName.Append( TreeNodeName ); }

			return componentName.ToString();
		}


		/// <summary>
		/// Requires at least one generic body in both components; only the first body's model and
		/// matrix are copied.
		/// </summary>
		public void ImportGeometryFromStepPart( MBoardComponent sourseStepComponent )
		{
			TreeNodeName = sourseStepComponent.TreeNodeName;
			// 3D-модель
			Generics[ 0 ].ModelID = sourseStepComponent.Generics[ 0 ].ModelID;
			// transformation
			Generics[ 0 ].Transform = sourseStepComponent.Generics[ 0 ].Transform;
		}
	}
}
