/*
 * Turns viewer queries into typed methods: each builds a delimited argument string, sends it
 * through the locking ProcessCommand, and copies fields of the returned callback into the return
 * value and out parameters. Doubles are formatted with the invariant culture, so the decimal
 * separator is '.' whatever the user's locale. Raycasting and distance measuring each use one
 * command with different argument layouts, while mates are created through create commands and, in
 * the simpler overload, adjusted with follow-up constraint commands.
 */
using System;
using CSharpPlugin.Parts.Matings;
using CSharpPlugin.ViewerCallback;
using System.Globalization;

namespace CSharpPlugin
{
  public partial class DocumentViewInstance
  {
    // Returns the face ID where the ray travels through.
    public int SDKFindFaceByRaycasting(int partID, int componentID, double rayOriginX, double rayOriginY, double rayOriginZ, double rayDirectionX, double rayDirectionY, double rayDirectionZ, double rayRadius)
    {
      // "Part ID, Comp. ID, O.X, O.Y, O.Z. D.X, D.Y, D.Z, Radius"
      var couple =
        partID.ToString() + ";" 
        + componentID.ToString() + ";" 
        + rayOriginX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + rayOriginY.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + rayOriginZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + rayDirectionX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + rayDirectionY.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + rayDirectionZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + rayRadius.ToString(System.Globalization.CultureInfo.InvariantCulture);

      // Fields are joined with ';'; for example part 3, component 7, origin (0, 0, 1.5), direction
      // (0, 0, -1) and radius 0.2 give "3;7;0;0;1.5;0;0;-1;0.2".
      var result = ProcessCommand(new Command(Command.CommandType.SDKCommand_FindFaceByRaycast, 0, 0, couple, null, null));

      // Returns the identified face ID, if any, or -1 if nothing was found.
      return result.CommonIntResultA;
    }

    // Returns the face ID and ComponentID, if any, where the ray travels through.
    public int SDKFindFaceByRaycasting(int partID, double rayOriginX, double rayOriginY, double rayOriginZ, double rayDirectionX, double rayDirectionY, double rayDirectionZ, double rayRadius, out int componentID)
    {
      // "Part ID, O.X, O.Y, O.Z. D.X, D.Y, D.Z, Radius"
      var couple =
        partID.ToString()
        + ";-1"
        + ";" + rayOriginX.ToString(System.Globalization.CultureInfo.InvariantCulture)
        + ";" + rayOriginY.ToString(System.Globalization.CultureInfo.InvariantCulture)
        + ";" + rayOriginZ.ToString(System.Globalization.CultureInfo.InvariantCulture)
        + ";" + rayDirectionX.ToString(System.Globalization.CultureInfo.InvariantCulture)
        + ";" + rayDirectionY.ToString(System.Globalization.CultureInfo.InvariantCulture)
        + ";" + rayDirectionZ.ToString(System.Globalization.CultureInfo.InvariantCulture)
        + ";" + rayRadius.ToString(System.Globalization.CultureInfo.InvariantCulture);

      // -1 is sent in the component slot, and the component that was hit is read back from
      // CommonIntResultB.
      ViewerCallback.ViewerCallback result = ProcessCommand(new Command(Command.CommandType.SDKCommand_FindFaceByRaycast, 0, 0, couple, null, null));

      // Returns the identified face ID, if any, or -1 if nothing was found.
      componentID = result.CommonIntResultB;
      return result.CommonIntResultA;
    }

    // Returns the face ID, PartID and ComponentID, where the ray travels through.
    public int SDKFindFaceByRaycasting(double rayOriginX, double rayOriginY, double rayOriginZ, double rayDirectionX, double rayDirectionY, double rayDirectionZ, double rayRadius, out int partID, out int componentID)
    {
      // "Part ID, O.X, O.Y, O.Z. D.X, D.Y, D.Z, Radius"
      var couple =
        "-1;-1"
        + ";" + rayOriginX.ToString(System.Globalization.CultureInfo.InvariantCulture)
        + ";" + rayOriginY.ToString(System.Globalization.CultureInfo.InvariantCulture)
        + ";" + rayOriginZ.ToString(System.Globalization.CultureInfo.InvariantCulture)
        + ";" + rayDirectionX.ToString(System.Globalization.CultureInfo.InvariantCulture)
        + ";" + rayDirectionY.ToString(System.Globalization.CultureInfo.InvariantCulture)
        + ";" + rayDirectionZ.ToString(System.Globalization.CultureInfo.InvariantCulture)
        + ";" + rayRadius.ToString(System.Globalization.CultureInfo.InvariantCulture);

      // Both part and component slots are -1; the part that was hit comes back in CommonIntResultC
      // and the component in CommonIntResultB.
      ViewerCallback.ViewerCallback result = ProcessCommand(new Command(Command.CommandType.SDKCommand_FindFaceByRaycast, 0, 0, couple, null, null));

      // Returns the identified face ID, if any, or -1 if nothing was found.
      partID = result.CommonIntResultC;
      componentID = result.CommonIntResultB;
      return result.CommonIntResultA;
    }

    // Searches a face for a Glyph nearest to the given ray.
    public int SDKFindNearestGlyph(int partID, int componentID, int faceID, double rayOriginX, double rayOriginY, double rayOriginZ, double rayDirectionX, double rayDirectionY, double rayDirectionZ)
    {
      // "Part ID, Comp. ID, Face ID, O.X, O.Y, O.Z. D.X, D.Y, D.Z"
      var couple =
        partID.ToString() + ";"
        + componentID.ToString() + ";"
        + faceID.ToString() + ";"
        + rayOriginX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + rayOriginY.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + rayOriginZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + rayDirectionX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + rayDirectionY.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + rayDirectionZ.ToString(System.Globalization.CultureInfo.InvariantCulture);

      // A face ID follows the component ID here, and no radius field is sent, unlike the
      // raycasting requests.
      var result = ProcessCommand(new Command(Command.CommandType.SDKCommand_FindNearestGlyph, 0, 0, couple, null, null));

      // Returns the closest glyph to the given ray, regardless whether it's within a radius.
      return result.CommonIntResultA;
    }

    public void SDKConvertLocalToWorldPosition(int partID, double localPosX, double localPosY, double localPosZ, out double outWorldPosX, out double outWorldPosY, out double outWorldPosZ)
    {
      // "PartID, localPosX, localPosY, localPosZ"
      var couple =
        partID.ToString() + ";"
        + localPosX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + localPosY.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + localPosZ.ToString(System.Globalization.CultureInfo.InvariantCulture);

      // The request is "part;x;y;z", and the converted X, Y and Z come back in
      // CommonDoubleResultA, B and C in that order.
      ViewerCallback.ViewerCallback result = ProcessCommand(new Command(Command.CommandType.SDKCommand_ConvertLocalToWorldPosition, 0, 0, couple, null, null));

      outWorldPosX = result.CommonDoubleResultA;
      outWorldPosY = result.CommonDoubleResultB;
      outWorldPosZ = result.CommonDoubleResultC;
    }

    public void SDKConvertLocalToWorldDirection(int partID, double localDirX, double localDirY, double localDirZ, out double outWorldDirX, out double outWorldDirY, out double outWorldDirZ)
    {
      // "PartID, localPosX, localPosY, localPosZ"
      var couple =
        partID.ToString() + ";"
        + localDirX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + localDirY.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + localDirZ.ToString(System.Globalization.CultureInfo.InvariantCulture);

      // Same request and result layout as the position conversion; only the command type differs.
      ViewerCallback.ViewerCallback result = ProcessCommand(new Command(Command.CommandType.SDKCommand_ConvertLocalToWorldDirection, 0, 0, couple, null, null));

      outWorldDirX = result.CommonDoubleResultA;
      outWorldDirY = result.CommonDoubleResultB;
      outWorldDirZ = result.CommonDoubleResultC;
    }

    public void SDKConvertWorldToLocalPosition(int partID, double worldPosX, double worldPosY, double worldPosZ, out double outLocalPosX, out double outLocalPosY, out double outLocalPosZ)
    {
      var couple =
        partID.ToString() + ";"
        + worldPosX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + worldPosY.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + worldPosZ.ToString(System.Globalization.CultureInfo.InvariantCulture);

      // Same layout again, converting from world space into the part's local space.
      ViewerCallback.ViewerCallback result = ProcessCommand(new Command(Command.CommandType.SDKCommand_ConvertWorldToLocalPosition, 0, 0, couple, null, null));

      outLocalPosX = result.CommonDoubleResultA;
      outLocalPosY = result.CommonDoubleResultB;
      outLocalPosZ = result.CommonDoubleResultC;
    }

    public void SDKConvertWorldToLocalDirection(int partID, double worldDirX, double worldDirY, double worldDirZ, out double outLocalDirX, out double outLocalDirY, out double outLocalDirZ)
    {
      // "PartID, localPosX, localPosY, localPosZ"
      var couple =
        partID.ToString() + ";"
        + worldDirX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + worldDirY.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";"
        + worldDirZ.ToString(System.Globalization.CultureInfo.InvariantCulture);

      // Same layout as the other three conversions, for a direction from world to local space.
      ViewerCallback.ViewerCallback result = ProcessCommand(new Command(Command.CommandType.SDKCommand_ConvertWorldToLocalDirection, 0, 0, couple, null, null));

      outLocalDirX = result.CommonDoubleResultA;
      outLocalDirY = result.CommonDoubleResultB;
      outLocalDirZ = result.CommonDoubleResultC;
    }

    public void SDKCalculateMatingSettings(MatingItem itemA, MatingItem itemB, out MatingSettings matingSettings, out MatingPair.MateOrientation mateOrientation)
    {
      var couple =
        itemA.ToStr() + "," + itemB.ToStr();

      // Both items are serialized with ToStr and joined by ','; a CommonIntResultA of 1 maps to
      // Same and any other value to Opposited.
      ViewerCallback.ViewerCallback result = ProcessCommand(new Command(Command.CommandType.SDKCommand_CalculateMatingSettings, 0, 0, couple, null, null));

      matingSettings = result.MatingSettings;
      mateOrientation = result.CommonIntResultA == 1 
        ? MatingPair.MateOrientation.Same 
        : MatingPair.MateOrientation.Opposited;
    }

    // Sets the mate type to the predefined one in the call.
    public MatingPair SDKAddMate(MatingItem itemA, MatingItem itemB, MatingPair.MateType type, MatingPair.MateOrientation orientation, MatingSettings settings)
    {
      // Environment is fixed to Assembly; the viewer creates the mate with the given settings and
      // returns it in NewMatingResultPair.
      var mate = new MatingPair
      {
        ItemA = itemA,
        ItemB = itemB,
        Type = type,
        Orientation = orientation,
        Environment = MatingPair.MateEnvironment.Assembly,
        Settings = settings
      };

      var result = ProcessCommand(new Command(Command.CommandType.SDKCommand_CreateMateWithSettings, 0, 0, mate.ToStr(), null, null));

      return result.NewMatingResultPair;
    }

    // The null values means default type and orientation.
    public MatingPair SDKAddMate(MatingItem itemA, MatingItem itemB, MatingPair.MateType? type, MatingPair.MateOrientation? orientation)
    {
      // The request carries Full, Opposited and default settings whatever the arguments are; the
      // requested type and orientation are applied afterwards, each only when given and different
      // from what the viewer chose.
      var mate = new MatingPair
      {
        ItemA = itemA,
        ItemB = itemB,
        Type = MatingPair.MateType.Full,
        Orientation = MatingPair.MateOrientation.Opposited,
        Environment = MatingPair.MateEnvironment.Assembly,
        Settings = new MatingSettings()
      };

      var result = ProcessCommand(new Command(Command.CommandType.SDKCommand_CreateMate, 0, 0, mate.ToStr(), null, null));

      var newMate = result.NewMatingResultPair;

      // A null result means the viewer created no mate, and no follow-up commands are sent.
      if (newMate == null)
        return null;

      // Sets the appropriated mating type if the argument is not null.
      if (type != null && type != newMate.Type)
      {
        // These follow-up commands change the viewer's mate, and the returned object is updated
        // to match.
        ProcessCommand(new Command(Command.CommandType.Command_Mating_ApplyConstraintType, newMate.MateID, (int)type.Value, null, null, null));
        // The local object is updated to match the command just sent, so the caller gets the final
        // type without another query.
        newMate.Type = type.Value;
      }

      if (orientation != null && orientation != newMate.Orientation)
      {
        ProcessCommand(new Command(Command.CommandType.Command_Mating_ApplyConstraintDirection, newMate.MateID, (int)orientation.Value, null, null, null));
        newMate.Orientation = orientation.Value;
      }

      return newMate;
    }

    // Measures the gap between two faces
    public double SDKMeasureDistanceFaceToFace(int partA_ID, int componentA_ID, int faceA_ID, int partB_ID, int componentB_ID, int faceB_ID, out double partA_PointX, out double partA_PointY, out double partA_PointZ, out double partB_PointX, out double partB_PointY, out double partB_PointZ)
    {
      // Format of string request is: kind,part,comp,face|kind,part,comp,face
      var objectsIDs = "";

      // 2 takes part here since we want to measure face-to-face distance.
      objectsIDs += "2" + "," + partA_ID.ToString() + "," + componentA_ID.ToString() + "," + faceA_ID.ToString();
      // For example, part 1 component 2 face 4 and part 3 component -1 face 9 give
      // "2,1,2,4|2,3,-1,9".
      objectsIDs += "|";
      objectsIDs += "2" + "," + partB_ID.ToString() + "," + componentB_ID.ToString() + "," + faceB_ID.ToString();

      ViewerCallback.ViewerCallback response = ProcessCommand(new Command(Command.CommandType.Command_MeasureDistance, 0, 0, objectsIDs, null, null));

      // P0 belongs to the first entry and P1 to the second, so the A and B points follow the
      // request order.
      partA_PointX = response.MeasureDistanceResult.P0.X;
      partA_PointY = response.MeasureDistanceResult.P0.Y;
      partA_PointZ = response.MeasureDistanceResult.P0.Z;

      partB_PointX = response.MeasureDistanceResult.P1.X;
      partB_PointY = response.MeasureDistanceResult.P1.Y;
      partB_PointZ = response.MeasureDistanceResult.P1.Z;

      return response.MeasureDistanceResult.Distance;
    }

    // Measures the gap between a component and another one, using a face
    public double SDKMeasureDistanceComponentToFace(int partA_ID, int componentA_ID, int partB_ID, int componentB_ID, int faceB_ID, out double partA_PointX, out double partA_PointY, out double partA_PointZ, out double partB_PointX, out double partB_PointY, out double partB_PointZ)
    {
      // Format of string request is: kind,part,comp,face|kind,part,comp,face
      var objectsIDs = "";

      // 1 takes component center here, with no face (-1)
      objectsIDs += "1" + "," + partA_ID.ToString() + "," + componentA_ID.ToString() + ",-1";
      // For example, part 1 component 5 and part 3 component 2 face 9 give "1,1,5,-1|2,3,2,9".
      objectsIDs += "|";
      // 2 takes face center here
      objectsIDs += "2" + "," + partB_ID.ToString() + "," + componentB_ID.ToString() + "," + faceB_ID.ToString();

      ViewerCallback.ViewerCallback response = ProcessCommand(new Command(Command.CommandType.Command_MeasureDistance, 0, 0, objectsIDs, null, null));

      partA_PointX = response.MeasureDistanceResult.P0.X;
      partA_PointY = response.MeasureDistanceResult.P0.Y;
      partA_PointZ = response.MeasureDistanceResult.P0.Z;

      partB_PointX = response.MeasureDistanceResult.P1.X;
      partB_PointY = response.MeasureDistanceResult.P1.Y;
      partB_PointZ = response.MeasureDistanceResult.P1.Z;

      return response.MeasureDistanceResult.Distance;
    }

    // Measures the gap between two components
    public double SDKMeasureDistanceComponentToComponent(int partA_ID, int componentA_ID, int partB_ID, int componentB_ID, out double partA_PointX, out double partA_PointY, out double partA_PointZ, out double partB_PointX, out double partB_PointY, out double partB_PointZ)
    {
      // Format of string request is: kind,part,comp,face|kind,part,comp,face
      var objectsIDs = "";

      // 1 here takes the center of components
      objectsIDs += "1" + "," + partA_ID.ToString() + "," + componentA_ID.ToString() + ",-1";
      objectsIDs += "|";
      // For example, component 5 of part 1 and component 8 of part 2 give "1,1,5,-1|1,2,8,-1".
      objectsIDs += "1" + "," + partB_ID.ToString() + "," + componentB_ID.ToString() + ",-1";
      ViewerCallback.ViewerCallback response = ProcessCommand(new Command(Command.CommandType.Command_MeasureDistance, 0, 0, objectsIDs, null, null));

      // As in the other measurements, point A comes from P0 and point B from P1.
      partA_PointX = response.MeasureDistanceResult.P0.X;
      partA_PointY = response.MeasureDistanceResult.P0.Y;
      partA_PointZ = response.MeasureDistanceResult.P0.Z;

      partB_PointX = response.MeasureDistanceResult.P1.X;
      partB_PointY = response.MeasureDistanceResult.P1.Y;
      partB_PointZ = response.MeasureDistanceResult.P1.Z;

      return response.MeasureDistanceResult.Distance;
    }
  }
}
