/*
 * Wraps ITargetIo file and path queries in the same two styles. The value form allocates a
 * StringValue, IntValue or FileValue, lets the target fill it by ref and returns it. The builder
 * form fills a temporary and then assigns it to the caller's StringValueBuilder or IntValueBuilder
 * by explicit cast. Each call stands alone and passes its FileValue, width or mode arguments
 * through untouched.
 */
namespace MELMELIA.XJEase.Target {
using MELMELIA.Common.XJInteger;

public static class ITargetIoExtensions {
    public static StringValue AbsolutePath(this ITargetIo @this, StringValue relativePath){
        var result = new StringValue();

        @this.AbsolutePath(relativePath, ref result);

        return result;
    }
    /// <summary>
    /// The caller's builder content is not used as input; only relativePath reaches the target.
    /// </summary>
    public static void AbsolutePath(this ITargetIo @this, StringValue relativePath, ref StringValueBuilder result){
        StringValue tempVar = new StringValue();

        @this.AbsolutePath(relativePath, ref tempVar);

        result = (StringValueBuilder) tempVar;
    }

    /// <summary>
    /// Feof and Ferror each come with and without a FileValue argument. The parameterless versions
    /// forward to the target's parameterless overloads, which decide what they report on.
    /// </summary>
    public static IntValue Feof(this ITargetIo @this){
        var result = new IntValue();

        @this.Feof(ref result);

        return result;
    }
    /// <summary>
    /// The builder is overwritten only after the target call returns, so an exception leaves it
    /// unchanged.
    /// </summary>
    public static void Feof(this ITargetIo @this, ref IntValueBuilder result){
        IntValue tempVar = new IntValue();

        @this.Feof(ref tempVar);

        result = (IntValueBuilder) tempVar;
    }

    public static IntValue Feof(this ITargetIo @this, FileValue file){
        var result = new IntValue();

        @this.Feof(file, ref result);

        return result;
    }
    public static void Feof(this ITargetIo @this, FileValue file, ref IntValueBuilder result){
        IntValue tempVar = new IntValue();

        @this.Feof(file, ref tempVar);

        result = (IntValueBuilder) tempVar;
    }

    public static IntValue Ferror(this ITargetIo @this){
        var result = new IntValue();

        @this.Ferror(ref result);

        return result;
    }
    public static void Ferror(this ITargetIo @this, ref IntValueBuilder result){
        IntValue tempVar = new IntValue();

        @this.Ferror(ref tempVar);

        result = (IntValueBuilder) tempVar;
    }

    public static IntValue Ferror(this ITargetIo @this, FileValue file){
        var result = new IntValue();

        @this.Ferror(file, ref result);

        return result;
    }
    public static void Ferror(this ITargetIo @this, FileValue file, ref IntValueBuilder result){
        IntValue tempVar = new IntValue();

        @this.Ferror(file, ref tempVar);

        result = (IntValueBuilder) tempVar;
    }

    public static IntValue Fexists(this ITargetIo @this, StringValue filename){
        var result = new IntValue();

        @this.Fexists(filename, ref result);

        return result;
    }
    public static void Fexists(this ITargetIo @this, StringValue filename, ref IntValueBuilder result){
        IntValue tempVar = new IntValue();

        @this.Fexists(filename, ref tempVar);

        result = (IntValueBuilder) tempVar;
    }

    /// <summary>
    /// width is forwarded as given; this layer does no range checking on it.
    /// </summary>
    public static IntValue Fgeti(this ITargetIo @this, FileValue file, IntValue width){
        var result = new IntValue();

        @this.Fgeti(file, width, ref result);

        return result;
    }
    public static void Fgeti(this ITargetIo @this, FileValue file, IntValue width, ref IntValueBuilder result){
        IntValue tempVar = new IntValue();

        @this.Fgeti(file, width, ref tempVar);

        result = (IntValueBuilder) tempVar;
    }

    public static StringValue Fgets(this ITargetIo @this, FileValue file){
        var result = new StringValue();

        @this.Fgets(file, ref result);

        return result;
    }
    public static void Fgets(this ITargetIo @this, FileValue file, ref StringValueBuilder result){
        StringValue tempVar = new StringValue();

        @this.Fgets(file, ref tempVar);

        result = (StringValueBuilder) tempVar;
    }

    /// <summary>
    /// mode is passed through unchanged, and the IntValue result is whatever the target reports for
    /// the lock request.
    /// </summary>
    public static IntValue Flock(this ITargetIo @this, FileValue file, IntValue mode){
        var result = new IntValue();

        @this.Flock(file, mode, ref result);

        return result;
    }
    public static void Flock(this ITargetIo @this, FileValue file, IntValue mode, ref IntValueBuilder result){
        IntValue tempVar = new IntValue();

        @this.Flock(file, mode, ref tempVar);

        result = (IntValueBuilder) tempVar;
    }

    /// <summary>
    /// Fopen has only a value form: the target fills the new FileValue through the ref argument and
    /// it is returned, with no builder variant.
    /// </summary>
    public static FileValue Fopen(this ITargetIo @this, StringValue filename, StringValue mode){
        var file = new FileValue();

        @this.Fopen(filename, mode, ref file);

        return file;
    }
    
    public static IntValue Ftell(this ITargetIo @this, FileValue file){
        var result = new IntValue();

        @this.Ftell(file, ref result);

        return result;
    }
    /// <summary>
    /// As in the other builder forms, the read position goes into a temporary IntValue and is cast
    /// into the caller's IntValueBuilder.
    /// </summary>
    public static void Ftell(this ITargetIo @this, FileValue file, ref IntValueBuilder result){
        IntValue tempVar = new IntValue();

        @this.Ftell(file, ref tempVar);

        result = (IntValueBuilder) tempVar;
    }
}
}
