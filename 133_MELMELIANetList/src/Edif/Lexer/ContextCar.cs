/*
 * Pairs a child context with its IsSingle flag, as kept in a parent's list and returned by
 * IsContextValid.
 */
namespace MELMELIA.NetList.Edif.Lexer {
    internal readonly struct ContextCar {
        public Context Context { get; }
        public bool IsSingle { get; }

        public ContextCar( Context context, bool isSingle ) {
            Context = context;
            IsSingle = isSingle;
        }

        public override string ToString() {
            return string.Format( "<<{0}>>", Context );
        }
    }
}
