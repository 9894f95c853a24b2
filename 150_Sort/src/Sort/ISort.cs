using System.Collections.Generic;

namespace Sort
{
    /// <summary>
    /// Сортировка входных элементов
    /// </summary>
    public interface ISort
    {
        /// <summary>
        /// Сортировка элементов
        /// </summary>
        /// <param name="elements">Массив элементов, подлежащих сортировке</param>
        /// <returns>Массив отсортированных элементов</returns>
        List<string[]> sort(List<string[]> elements);
    }
}
