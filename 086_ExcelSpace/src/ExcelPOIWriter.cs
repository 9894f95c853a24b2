/*
 * Builds an .xls bill of materials with NPOI from the first variant it is given and saves it next
 * to the source file. Initialization creates the workbook, the "Tree" sheet, the styles and the
 * output stream. Write lays out the rows, Save writes the workbook into that stream and Close
 * closes it, so Save must come before Close. The field cell_count is the next row index; Write and
 * the recursive section writers share it, which places each section below the previous one.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using SpisokSpace;
using FileWriterSpace;
using System.IO;
using ConstantSpace;

public class ExcelPOIWriter: FileWriter
{
    private string path_asm = null;

    private IWorkbook workbook = null;
    private ISheet sheet = null;
    private IRow row = null;

    private Ispolnenie variant = null;
    private string[,] DocPropeties = null;
    private string XlsFileName = null;
    private FileStream OutputStream = null;

    /// <summary>
    /// Next row index to write; it starts at 1 and only grows.
    /// </summary>
    private int cell_count = 1;
    /// <summary>
    /// Column order of the table; each name is looked up in XMLConstants.tags_attributes to pick
    /// the matching field from an element array.
    /// </summary>
    private string[] priority = new string[] {"ComponentName", "Обозначение", "Наименование", "Количество" }; 

    private ICellStyle element_style = null;
    private ICellStyle razdel_style = null;
    private IFont font1;
    private IFont font2;

    private void StylesAndFonts()
    {
        font1 = workbook.CreateFont();
        font2 = workbook.CreateFont();
        font1.Boldweight = (short)FontBoldWeight.Normal;
        font2.Boldweight = (short)FontBoldWeight.Bold;

        element_style = workbook.CreateCellStyle();
        element_style.SetFont(font1);
        
        razdel_style = workbook.CreateCellStyle();
        razdel_style.SetFont(font2);
    }

    private void write_elements(List<string[]> element_collection)
    {
        string[] s_array;
        for (int i = 0; i < element_collection.Count; ++i)
        {
            s_array = element_collection[i];
            row = sheet.CreateRow(cell_count);
            for (int j = 0; j < priority.Length; ++j)
            {
                ICell cell = row.CreateCell(j);
                // The element array is indexed by the tag's position in
                // XMLConstants.tags_attributes, so every name in priority must occur there;
                // otherwise IndexOf returns -1 and the indexing throws.
                cell.SetCellValue(s_array[Array.IndexOf(XMLConstants.tags_attributes, priority[j])]);                
                cell.CellStyle.CloneStyleFrom(element_style);
            }
            cell_count += 1;
        }
    }

    private void write_razdel(Spisok razdel)
    {       
        // Leaves one empty row before each section heading; for example, with cell_count 4 the
        // heading goes to row 5 and the elements start at row 6.
        cell_count += 1;
        row = sheet.CreateRow(cell_count);
        ICell cell = row.CreateCell(0);
        cell.SetCellValue(razdel.Name);
        cell.CellStyle = razdel_style;
        cell_count += 1;

        write_elements(razdel.elements);

        // Only these two section names have their subsections written, recursively; subsections of
        // any other section are left out of the sheet.
        switch (razdel.Name)
        {
            case "Прочие изделия":
            case "Стандартные изделия":
                for (int i = 0; i < razdel.razdels.Count; ++i)
                    write_razdel(razdel.razdels[i]);
                break;
        }
    }

	protected override void Write()
    {
        string[] docs_keys = new string[] {"Обозначение", "Наименование" }; 
        // Row 0 holds the designation and name of the first variant; cell_count then moves from 1
        // to 3, so rows 1 and 2 stay empty and the column header goes on row 3.
        row = sheet.CreateRow(0);
        for (int i = 0; i < docs_keys.Length; ++i) {
            row.CreateCell(i).SetCellValue(variants[0].GetPropertyValue(docs_keys[i])); 
        }

        cell_count += 2;
        row = sheet.CreateRow(cell_count);
        for (int j = 0; j < priority.Length; ++j)
        {
            ICell cell = row.CreateCell(j);
            cell.SetCellValue(priority[j]);
            cell.CellStyle.CloneStyleFrom(razdel_style);
        }
        cell_count += 1;

        foreach (Spisok razdel in variant.razdels)
            write_razdel(razdel);
    }

	protected override void Save()
	{
		workbook.Write(OutputStream);
	}

	protected override void Close()
	{
		OutputStream.Close();
	}

	protected override void Initialization(Variant[] variants, string path_asm)
    {
		workbook = new HSSFWorkbook();
		sheet = workbook.CreateSheet("Tree");
        this.variants = variants;
        this.path_asm = path_asm;
        string dir_name = null;
        string file_name = null;
        dir_name = System.IO.Path.GetDirectoryName(this.path_asm);
        file_name = System.IO.Path.GetFileNameWithoutExtension(this.path_asm) + " BOM.xls";
        this.XlsFileName = dir_name + "\\" + file_name;
        StylesAndFonts();
        OutputStream = File.Create(XlsFileName);
        DocPropeties = this.variants[0].Properties;
        // Write iterates the razdels of this Ispolnenie, which is built from the name and elements
        // of the first variant cast to Spisok.
        variant = new Ispolnenie(((Spisok)this.variants[0]).Name, ((Spisok)this.variants[0]).elements);
        DocPropeties = this.variants[0].Properties;
    }

    public ExcelPOIWriter(Variant[] variants, string path_asm) : base(variants, path_asm)
    {}


}
