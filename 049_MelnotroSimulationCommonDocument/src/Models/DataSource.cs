/*
 * Selects whether data comes from the document or the project.
 */
namespace Melnotro.Simulation.Common.DocumentViews.Models
{
  public enum DataSource
  {
    Document,
    Project
  }
}
