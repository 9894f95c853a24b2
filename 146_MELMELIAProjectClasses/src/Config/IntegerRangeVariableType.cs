using MELMELIA.Common.XJInteger;

// Configuration variables can have a definition of what is permitted as value,
// this is separate to their actual value and is stored with the variabel declaration
namespace MELMELIA.ProjectClasses.Config
{
   /// <summary>
   /// An integer-value configuration variable must have a type
   /// to say that the value must lie within certain limits
   /// </summary>
   public class IntegerRangeVariableType : VariableType
   {
      public IntValue Min { get; private set; }
      public IntValue? Max { get; private set; }

      /// <summary>
      /// Max null means no upper limit. Min equal to Max is allowed and gives a single valid value.
      /// </summary>
      public IntegerRangeVariableType(IntValue min, IntValue? max) :
         base("int_range", VariableType.Integer)
      {
         if (max != null) {
            // Only checked when a maximum is given; an open range accepts any Min.
            if (min > max) {
               throw new System.ArgumentException("Minimum greater than maximum");
            }
         }
         Min = min;
         Max = max;
      }
   }
}
