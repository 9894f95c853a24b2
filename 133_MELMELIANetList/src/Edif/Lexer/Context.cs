/*
 * Holds a named lexer state with the keywords it accepts as tokens and the keywords that open
 * child states; both lookups scan linearly and return the first match. Both lists start empty and
 * stay so until SetTokens and SetContexts fill them.
 */
namespace MELMELIA.NetList.Edif.Lexer {
    internal class Context {
        public string Name { get; }
        public EdifToken Code { get; }

        public bool HasTokens => m_validTokens.Length != 0;
        public bool HasChildContexts => m_validContexts.Length != 0;

        private Token[] m_validTokens = EmptyTokens;
        private ContextCar[] m_validContexts = EmptyContextCars;


        public Context( string name, EdifToken code ) {
            Name = name;
            Code = code;
        }

        /// <summary>
        /// Matches only when keyword is the very same string instance as a token's name, so an
        /// equal but separate string is not found; on a miss, code is EOF.
        /// </summary>
        public bool IsTokenValid( string keyword, out EdifToken code ) {
            for ( var i = 0; i < m_validTokens.Length; i++ ) {
                if ( ReferenceEquals( m_validTokens[ i ].Name, keyword ) ) {
                    code = m_validTokens[ i ].Code;
                    return true;
                }
            }

            code = EdifToken.EOF;
            return false;
        }

        /// <summary>
        /// Uses the same identity comparison against child context names; isSingle is taken from
        /// the matching entry.
        /// </summary>
        public bool IsContextValid( string keyword, out Context context, out bool isSingle ) {
            for ( var i = 0; i < m_validContexts.Length; i++ ) {
                if ( ReferenceEquals( m_validContexts[ i ].Context.Name, keyword ) ) {
                    context = m_validContexts[ i ].Context;
                    isSingle = m_validContexts[ i ].IsSingle;
                    return true;
                }
            }

            context = null;
            isSingle = false;
            return false;
        }

        public override string ToString() {
            return "Context " + Name;
        }


        /// <summary>
        /// Stores the array reference itself, so later changes to that array show up in lookups.
        /// </summary>
        internal void SetTokens( Token[] tokens ) {
            m_validTokens = tokens;
        }

        internal void SetContexts( ContextCar[] contexts ) {
            m_validContexts = contexts;
        }


        private static readonly Token[] EmptyTokens = new Token[0];
        private static readonly ContextCar[] EmptyContextCars = new ContextCar[0];
    }
}
