/*
 * Tracks open scopes: CounterLogic increments a shared Counter when constructed and decrements it
 * on Dispose, so IsCounting stays true until every increment has been matched by a release.
 */
using System;

namespace Melnotro.Designer.SystemDesign.Implementation.Extensions
{
    public class Counter
    { 
        public Counter()
        {
            count = 0;
        } 
 
        public void AddCount() 
        {
            count += 1; 
        } 
 
        public void ReleaseCount() 
        { 
            count -= 1; 
        } 
 
        public bool IsCounting 
        { 
            get { return count != 0; } 
        } 

        private int count; 
    } 


    public class CounterLogic : IDisposable
    {  
        public CounterLogic(Counter item)
        {
            this.item = item;
            this.item.AddCount();
        }


        /// <summary>
        /// Each dispose releases once more, so each instance must be disposed exactly once to keep
        /// the count balanced.
        /// </summary>
        public void Dispose()
        {
            item.ReleaseCount();
        } 

        private readonly Counter item; 
    } 
}
