/*
 * Identifies a pin on a bus either by board name, component reference and pin number, or by a
 * display name alone, and turns it into text. CreateExpression and CreateExpressionWithDisplayName
 * build CodeDom calls back into the matching static factories, so generated code rebuilds the same
 * reference at run time. Factories that take no display name store an empty string, which ToString
 * reads as having no display name.
 */
using System.CodeDom;
using MELMELIA.Collections;
using MELMELIA.NetClasses;
using MELMELIA.Runtime.Circuit;
using MELMELIA.XJEase.Parser;

namespace MELMELIA.XJEase.Runtime
{
    public struct BusPinRef
    {
        public readonly string BoardName;
        public readonly string ComponentRef;
        public readonly string PinNum;
        public readonly string PinDisplayName;

        private BusPinRef( string boardName, string cptRef, string pinNum, string pinDisplayName )
        {
            BoardName = boardName;
            ComponentRef = cptRef;
            PinNum = pinNum;
            PinDisplayName = pinDisplayName;
        }

        /// <summary>
        /// Board and component stay null, so ToString prints just the pin number, e.g. "7".
        /// </summary>
        public static BusPinRef CreateBusPinRef(string pinNum)
        {
            return new BusPinRef(null, null, pinNum, "");
        }

        public static BusPinRef CreateBusPinRef(string boardName, string cptRef, string pinNum)
        {
            return new BusPinRef(boardName, cptRef, pinNum, "");
        }

        public static BusPinRef CreateBusPinRefWithDisplayName( string pinDisplayName )
        {
            return new BusPinRef( null, null, "", pinDisplayName );
        }

        internal static BusPinRef CreateBusPinRef( NCPin pin )
        {
            return new BusPinRef(pin.Component.Board.Name, pin.Component.Reference, pin.PinNum, "");
        }

        /// <summary>
        /// Board and component are emitted only when the pin belongs to a component other than
        /// context, which selects the three-argument overload; for a pin on context itself the
        /// generated call is CreateBusPinRef("7") with the pin number alone.
        /// </summary>
        public static CodeExpression CreateExpression(NCPin pin, NCComponent context)
        {
            var expr = new CodeMethodInvokeExpression(
                new CodeTypeReferenceExpression(typeof(BusPinRef).Name),
                "CreateBusPinRef");

            if (pin.Component != context)
            {
                expr.Parameters.Add(new CodePrimitiveExpression(pin.Component.Board.Name));
                expr.Parameters.Add(new CodePrimitiveExpression(pin.Component.Reference));
            }

            expr.Parameters.Add(new CodePrimitiveExpression(pin.PinNum));
            return expr;
        }

        public static CodeExpression CreateExpressionWithDisplayName( string pinDisplayName )
        {
            var expr = new CodeMethodInvokeExpression(
                new CodeTypeReferenceExpression( typeof( BusPinRef ).Name ),
                "CreateBusPinRefWithDisplayName" );

            expr.Parameters.Add( new CodePrimitiveExpression( pinDisplayName ) );

            return expr;
        }

        public override string ToString()
        {
            // A non-empty display name overrides everything; otherwise a null component gives the
            // bare pin number whatever the board, and a null board with component U1 and pin 3
            // gives "U1.3".
            if (PinDisplayName != "")
            {
                return "DisplayName: " + PinDisplayName;
            }

            if (ComponentRef == null)
            {
                return PinNum;
            }

            if (BoardName == null)
            {
                return ComponentRef + "." + PinNum;
            }

            return BoardName + "." + ComponentRef + "." + PinNum;
        }
    }
}
