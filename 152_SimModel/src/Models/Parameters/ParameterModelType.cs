/*
 * Distinguishes element parameters from model parameters.
 */
namespace SimModel.Models.Parameters
{ 
    public enum ParameterModelType
    {
        Element,
        Model,
    }
}
