/*
 * Holds constants for the comments module: the server module name, numeric command codes, keys for
 * extra properties, and a read-only table giving each TCommentThreadKind an uppercase string. The
 * table is wrapped in ReadOnlyDictionary, so callers can read it but not change it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rt_Comments.Interfaces
{
    public class Consts
    {
        public const string CommentServerModuleName = "Comments";

        /// <summary>
        /// The command codes are 1, 2 and 3, and each must stay distinct.
        /// </summary>
        public const int cCommentCommandRemoveDrawingItems = 1;
        public const int cCommentCommandUndo = 2;
        public const int cCommentCommandRedo = 3;

        /// <summary>
        /// Keys under which a comment's extra properties are stored: client, document type,
        /// document name and object type.
        /// </summary>
        public const string cExtraPropertyClient = "Client";
        public const string cExtraPropertyDocumentType = "DocumentType";
        public const string cExtraPropertyDocumentName = "DocumentName";
        public const string cExtraPropertyObjectType = "ObjectType";

        /// <summary>
        /// Looking up a kind through the indexer throws KeyNotFoundException if the kind is
        /// missing. Each added kind therefore needs an entry here, e.g. ctkArea maps to "AREA".
        /// </summary>
        public static readonly IReadOnlyDictionary<TCommentThreadKind, string> cCommentThreadKindStrings =
            new ReadOnlyDictionary<TCommentThreadKind, string>(
                new Dictionary<TCommentThreadKind, string>()
                {
                    {TCommentThreadKind.ctkUnknown, "UNKNOWN"},
                    {TCommentThreadKind.ctkPoint, "POINT"},
                    {TCommentThreadKind.ctkArea, "AREA"},
                    {TCommentThreadKind.ctkObject, "OBJECT"},
                    // The kinds the comments data provider (010) and contracts (009) give threads.
                    {TCommentThreadKind.ctkDesign, "DESIGN"},
                    {TCommentThreadKind.ctkObjectSchematic, "OBJECTSCHEMATIC"},
                    {TCommentThreadKind.ctkText, "TEXT"},
                    {TCommentThreadKind.eThreadKind_Graphical, "GRAPHICAL"},
                }
        );
    }
}
