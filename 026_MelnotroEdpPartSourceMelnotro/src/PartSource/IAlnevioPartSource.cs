using Melnotro.Alnevio.Dto;
using PartSource.Interface;
using System.Collections.Generic;

namespace Melnotro.Edp.PartSource.Melnotro.PartSource
{
    public interface IAlnevioPartSource : IPartSource
    {
        List<Supplier> GetAllSuppliers();

        List<PartNumberSuggestion> GetPartNumberSuggestion(string partNumber);
    }
}
