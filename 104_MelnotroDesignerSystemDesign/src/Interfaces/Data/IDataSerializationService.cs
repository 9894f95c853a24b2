using System.IO;

namespace Melnotro.Designer.SystemDesign.Interfaces.Data
{
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;

    /// <summary>
    /// Представляет сервис сериализации данных документа рисунка в файл и наоборот.
    /// </summary>
    public interface IDataSerializationService
    {
        /// <summary>
        /// Загружает данные файла из потока.
        /// </summary>
        /// <param name="stream"> Поток данных. </param>
        /// <returns> Считанные из файла данные. </returns>
        DrawingDocument LoadDocument(Stream stream);

        /// <summary>
        /// Загружает данные файла.
        /// </summary>
        /// <param name="path"> Путь к файлу. </param>
        /// <returns> Считанные из файла данные. </returns>
        DrawingDocument LoadDocument(string path);

        /// <summary>
        /// Сохраняет данные в файл.
        /// </summary>
        /// <param name="document"> Данные для сохранения в файл. </param>
        /// <param name="stream"> Поток данных в который будут сохранены данные. </param>
        void SaveDocument(DrawingDocument document, Stream stream);

        /// <summary>
        /// Сохраняет данные в файл.
        /// </summary>
        /// <param name="document"> Данные для сохранения в файл. </param>
        /// <param name="path"> Путь к файлу. </param>
        void SaveDocument(DrawingDocument document, string path);
    }
}
