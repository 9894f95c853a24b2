/*
 * Collects non-fatal exceptions on a result; PartialExceptions stays null until the first
 * exception is added.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    public class ResultBase
    {
        public IList<Exception> PartialExceptions { get; set; }

        public void AddException(Exception ex)
        {
            PartialExceptions = PartialExceptions ?? new List<Exception>();
            PartialExceptions.Add(ex);
        }

        /// <summary>
        /// A null argument leaves the list as it was, but an empty sequence still creates an empty
        /// list.
        /// </summary>
        public void AddExceptions(IEnumerable<Exception> ex)
        {
            if (ex == null)
                return;

            PartialExceptions = PartialExceptions ?? new List<Exception>();
            PartialExceptions.AddRange(ex);
        }
    }
}
