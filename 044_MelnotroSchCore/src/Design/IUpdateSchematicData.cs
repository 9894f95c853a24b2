/*
 * Updates a sheet's number and sheet total by schematic id; returns a bool.
 */
namespace Melnotro.Sch.Core.Design;

public interface IUpdateSchematicData
{
    bool UpdateSheetNumbering(Layer2Id schematicId, string sheetNumber, string sheetTotal);
}
