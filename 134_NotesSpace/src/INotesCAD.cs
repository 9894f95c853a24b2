using System.Collections.Generic;
using ProjectPropertiesSpace;

/// <summary>
/// Interface to provide Notes with access to cad.
/// </summary>
public interface INotesCAD
{
    /// <summary>
    /// Reads list of Сборочные единицы of Спецификация from 
    /// proper cad document. 
    /// Elements have to be put one by one in the following order:
    /// Элемент.Clear();
    /// Элемент.Add(Поз_Обозначение);
    /// Элемент.Add(Наименование);
    /// Элемент.Add(Формат);
    /// Элемент.Add(Код_документа);
    /// Элемент.Add(Обозначение);
    /// Элемент.Add(Примечание);
    /// Элемент.Add(Конструкторский_код);
    /// Элемент.Add(Технологический_код);
    /// List's elements can be added in arbitrary order, 
    /// but for be and take from cad they have to be in the 
    /// order given above.
    /// </summary>
    List<string[]> ReadNotes(string razdel);



    /// <summary>
    /// Writes list of Сборочные единицы.
    /// It is expected that list of elements will
    /// inscribe appropriate cad document's
    /// Спецификация to be.
    /// </summary>
    void WriteNotes(List<string[]> elements, string razdel);



    /// <summary>
    /// Returns the names of the variants known to the CAD side.
    /// </summary>
    string[] GetVariantNames();




    /// <summary>
    /// Gives access to the project properties of the current CAD document.
    /// </summary>
    ProjectProperties projectProperties();
}
