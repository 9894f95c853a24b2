/*
 * Converts comment threads and comments between server DTOs, notification data and the client
 * model, in both directions. Inbound, a thread is always built as a CommentThreadGraphical. The
 * fixed DTO fields and the Properties map are copied first, then the Drawing JSON, then the
 * pipe-separated Data string, which ParameterUtils parses into a case-insensitive map holding the
 * document, author, area and text-rectangle values. An older JSON form in the SerializedData entry
 * is read only when the Drawing produced no items. Outbound, CreateDtoCommentThread reverses this,
 * writing the Type property, the Drawing JSON, a base64 screenshot and the Data string.
 */
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.DataProvider.Notifications;
using Melnotro.Comments.DataProvider.Serialization.JSONs.Drawing;
using Melnotro.Comments.DataProvider.Serialization.JSONs.ReviewGraphicalObject;
using Melnotro.Comments.Utils;
using Melnotro.Sdk.DxpAppServer.Contracts.Comments.DTO;
using Newtonsoft.Json;
using Rt_Comments.Interfaces;
using static Rt_Comments.Interfaces.Consts;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Melnotro.Comments.DataProvider.Serialization
{
    /// <summary>
    /// This class is a factory for converting a notifications data and dtos to Models.
    /// </summary>
    internal static class CommentsFactory
    {
        #region Internal members
        #region Create methods for outbound entities

        /// <summary>
        /// Both overloads return a CommentThreadGraphical, so the graphical members are always
        /// present on the result.
        /// </summary>
        internal static CommentThread CreateThread(DTOCommentThread dtoThread)
        {
            return CreateGraphicalThread(dtoThread);
        }

        internal static CommentThread CreateThread(NotificationData notificationData)
        {
            return CreateGraphicalThread(notificationData);
        }

        /// <summary>
        /// Each comment receives the owning thread's Guid as its ThreadId.
        /// </summary>
        private static Contracts.Model.Comment[] CreateCommentsData(DTOCommentThread dtoThread)
        {
            return dtoThread.Comments.Select(c => CreateComment(c, dtoThread.Guid)).ToArray();
        }

        internal static Contracts.Model.Comment CreateComment(DTOComment dtoComment, string threadId)
        {
            var result = new Contracts.Model.Comment()
            {
                CreatedAt = dtoComment.CreatedAt,
                CreatedByGuid = dtoComment.CreatedBy,
                Guid = dtoComment.Guid,
                ModifiedAt = dtoComment.ModifiedAt,
                ModifiedByGuid = dtoComment.ModifiedBy,
                Text = dtoComment.Text,
                ThreadId = threadId
            };

            // Mentions stays null when the DTO's Mentions is null, rather than becoming an empty
            // list.
            result.Mentions = dtoComment.Mentions?.Select(
                m => CreateMention(m)).ToList();

            return result;
        }

        /// <summary>
        /// A notification carries one comment date, so it fills both CreatedAt and ModifiedAt; the
        /// creator, modifier and mentions are left unset.
        /// </summary>
        internal static Contracts.Model.Comment CreateComment(NotificationData data)
        {
            return new Contracts.Model.Comment()
            {
                Guid = data.CommentId,
                CreatedAt = data.CommentDate,
                ModifiedAt = data.CommentDate,
                Text = data.CommentText,
                ThreadId = data.ThreadId
            };
        }

        /// <summary>
        /// Resolves the thread kind by comparing the "Type" property with the strings in
        /// cCommentThreadKindStrings, ignoring case. A null Properties map, or a missing or empty
        /// value, gives ctkText.
        /// </summary>
        private static TCommentThreadKind TryRecognizeThreadKind(DTOCommentThread dtoThread)
        {
            string kindStr = null;
            dtoThread.Properties?.TryGetValue("Type", out kindStr);

            if (String.IsNullOrEmpty(kindStr))
            {
                return TCommentThreadKind.ctkText; // If kind doesn't define in the Properties - consider it as a Text review object    
            }

            KeyValuePair<TCommentThreadKind, string>? pair2 = Consts.cCommentThreadKindStrings.FirstOrDefault(
                x => String.Equals(x.Value, kindStr, StringComparison.OrdinalIgnoreCase));

            return pair2.HasValue ? pair2.Value.Key : TCommentThreadKind.ctkText;
        }

        private static void SetBasePropertiesFromDto(CommentThread thread, DTOCommentThread dtoThread)
        {
            thread.Guid = dtoThread.Guid;
            // For example, a ThreadNumber of 42 becomes "42".
            thread.Number = dtoThread.ThreadNumber == 0 ? String.Empty : dtoThread.ThreadNumber.ToString(); // zero means there is no thread number
            thread.CreatedAt = dtoThread.CreatedAt;
            thread.CreatedBy = dtoThread.CreatedBy;
            thread.EntityId = dtoThread.EntityId;
            thread.ModifiedAt = dtoThread.ModifiedAt;
            thread.ModifiedBy = dtoThread.ModifiedBy;
            thread.Status = dtoThread.Status;
            thread.AssignedTo = dtoThread.AssignedTo;
            // Kind is set here, before the thread data is applied, so
            // SetGraphicalThreadSerializedData can still replace it later.
            thread.Kind = TryRecognizeThreadKind(dtoThread);

            // Every other property is kept as an extra property. The "Type" key is skipped in any
            // letter case, so the kind is not also stored as a raw string.
            if (dtoThread.Properties != null)
            {
                foreach (var property in dtoThread.Properties)
                {
                    if (!String.Equals(property.Key, "Type", StringComparison.OrdinalIgnoreCase)) // Type property already processed
                    {
                        thread.AddOrSetExtraProperty(property.Key, property.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the thread's drawing items from the Drawing JSON. Null or empty text, or JSON
        /// without an Items array, adds nothing.
        /// </summary>
        private static void SetDrawing(CommentThreadGraphical thread, string drawing)
        {
            if (String.IsNullOrEmpty(drawing))
            {
                return;
            }

            var jsonDrawing = JsonConvert.DeserializeObject<JSONDrawing>(drawing);
            if (jsonDrawing.Items == null)
            {
                return;
            }

            foreach (var jsonDrawingItem in jsonDrawing.Items)
            {
                // The type is stored as an integer and cast to the enum. Items whose type is not
                // ditPolyline fall through the switch and are dropped.
                var drawingItemType = (TDrawingItemType)jsonDrawingItem.Type;
                switch (drawingItemType)
                {
                    case TDrawingItemType.ditPolyline:
                        var vertices = jsonDrawingItem.Vertices.Select(v => new Point(v.X, v.Y));
                        // The colour is an HTML colour string, such as "#FF0000" or a colour name,
                        // turned back into a Color. The Area values are copied as stored.
                        thread.AddDrawingItem(
                            new PolylineDrawingItem(vertices)
                            {
                                ItemType = drawingItemType,
                                Color = ColorTranslator.FromHtml(jsonDrawingItem.Color),
                                LineSize = (TDrawingLineSize)jsonDrawingItem.LineSize,
                                AreaTop = jsonDrawingItem.AreaTop,
                                AreaLeft = jsonDrawingItem.AreaLeft,
                                AreaBottom = jsonDrawingItem.AreaBottom,
                                AreaRight = jsonDrawingItem.AreaRight
                            });
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the polyline items in the same JSON shape that SetDrawing reads, so a drawing
        /// round-trips through the DTO. Returns null when the thread has no items, which leaves the
        /// DTO's Drawing null.
        /// </summary>
        private static string GetDrawing(CommentThreadGraphical thread)
        {
            if (!thread.DrawingItems.Any())
            {
                return null;
            }

            var jsonDrawingItems = new List<JSONDrawingItem>();
            foreach (var drawingItem in thread.DrawingItems)
            {
                // Only PolylineDrawingItem instances are written; other item classes are skipped.
                switch (drawingItem)
                {
                    case PolylineDrawingItem polylineItem:
                        var vertices = polylineItem.Vertices.Select(
                            v => new JSONs.Drawing.JSONPoint
                            {
                                X = v.X,
                                Y = v.Y
                            });

                        // ColorTranslator.ToHtml writes known colours by name, so Color.Red
                        // becomes "Red", and writes others as "#RRGGBB". FromHtml reads both forms
                        // back.
                        jsonDrawingItems.Add(
                            new JSONDrawingItem()
                            {
                                Type = (int)drawingItem.ItemType,
                                Color = ColorTranslator.ToHtml(drawingItem.Color),
                                LineSize = (int)drawingItem.LineSize,
                                Vertices = vertices.ToArray(),
                                AreaTop = drawingItem.AreaTop,
                                AreaLeft = drawingItem.AreaLeft,
                                AreaBottom = drawingItem.AreaBottom,
                                AreaRight = drawingItem.AreaRight
                            });
                        break;
                }
            }

            var jsonDrawing = new JSONDrawing
            {
                Items = jsonDrawingItems.ToArray()
            };

            return JsonConvert.SerializeObject(jsonDrawing);
        }

        private static void SetGraphicalPropertiesFromDto(CommentThreadGraphical thread, DTOCommentThread dtoThread)
        {
            SetDrawing(thread, dtoThread.Drawing);
            // The server's original-state screenshot URL becomes the thread's design screenshot.
            thread.DesignScreenshotUrl = dtoThread.OriginalStateScreenshotUrl;
        }

        private static void SetGraphicalPropertiesToDto(CommentThreadGraphical thread, DTONewCommentThread dtoThread)
        {
            dtoThread.Drawing = GetDrawing(thread);

            // The screenshot goes out as base64 only when image data is present; otherwise
            // Screenshot keeps its default.
            if (thread.DesignScreenshotImageData != null)
            {
                dtoThread.Screenshot = Convert.ToBase64String(thread.DesignScreenshotImageData);
            }
        }

        /// <summary>
        /// The kind string is added as "Type" before any extra property. Extra properties with null
        /// or empty values are left out, so they never reach the server.
        /// </summary>
        private static void SetBasePropertiesToDto(CommentThread thread, DTONewCommentThread dtoThread)
        {
            string kind = Consts.cCommentThreadKindStrings[thread.Kind];
            dtoThread.Properties.Add("Type", kind);

            foreach (var property in thread.ExtraProperties)
            {
                if (!String.IsNullOrEmpty(property.Value))
                {
                    dtoThread.Properties.Add(property.Key, property.Value);
                }
            }

            dtoThread.AssignedTo = thread.AssignedTo;
            dtoThread.Text = thread.Text;
        }

        /// <summary>
        /// Reads the base entries from the parsed Data map. Missing keys give empty strings.
        /// ThreadClosed is true only for the text "true" in any case, so "1" or "yes" gives false.
        /// </summary>
        private static void SetBaseThreadData(CommentThread thread, Dictionary<string, string> data)
        {
            string docUid;
            ParameterUtils.Process(data, "DocumentUniqueID", out docUid, string.Empty);

            string authorUid;
            ParameterUtils.Process(data, "TextAuthorGUID", out authorUid, string.Empty);

            string text;
            ParameterUtils.Process(data, "Text", out text, string.Empty);

            bool isClosed;
            ParameterUtils.Process(data, "ThreadClosed", out isClosed, false);

            thread.DocumentUniqueId = docUid;
            thread.AuthorUniqueId = authorUid;
            thread.Text = text;
            thread.IsClosed = isClosed;
        }

        /// <summary>
        /// Writes the three base entries under the same names that SetBaseThreadData reads back.
        /// </summary>
        private static void GetBaseThreadData(CommentThread thread, Dictionary<string, string> data)
        {
            data["DocumentUniqueID"] = thread.DocumentUniqueId;
            data["TextAuthorGUID"] = thread.AuthorUniqueId;
            data["Text"] = thread.Text;
        }

        /// <summary>
        /// Reads the object id and the area and text rectangles. Any missing or non-integer
        /// coordinate becomes 0.
        /// </summary>
        private static void SetGraphicalThreadData(CommentThreadGraphical thread, Dictionary<string, string> data)
        {
            string objUid;
            ParameterUtils.Process(data, "ObjectUniqueID", out objUid, string.Empty);

            Basic.TCoordRect area;
            ParameterUtils.Process(data, "AreaLeft", "AreaTop", "AreaRight", "AreaBottom", out area);

            Basic.TCoordRect text;
            ParameterUtils.Process(data, "TextLeft", "TextTop", "TextRight", "TextBottom", out text);

            thread.ObjectUniqueId = objUid;
            thread.AreaLeft = area.Left;
            thread.AreaTop = area.Top;
            thread.AreaRight = area.Right;
            thread.AreaBottom = area.Bottom;
            thread.TextLeft = text.Left;
            thread.TextTop = text.Top;
            thread.TextRight = text.Right;
            thread.TextBottom = text.Bottom;

            // SerializedData is only a fallback. It is used only when SetDrawing found no items in
            // the DTO's Drawing, so a thread never receives both sets of polylines.
            if (!thread.DrawingItems.Any())
            {
                string serializedData;
                ParameterUtils.Process(data, "SerializedData", out serializedData, string.Empty);

                if (!String.IsNullOrEmpty(serializedData))
                {
                    SetGraphicalThreadSerializedData(thread, serializedData);
                }
            }
        }

        /// <summary>
        /// Applies the older JSON graphical object. A non-empty Anchor links the thread to that
        /// object and marks it ctkObjectSchematic. A thread still at ctkText, the fallback kind,
        /// becomes ctkDesign.
        /// </summary>
        private static void SetGraphicalThreadSerializedData(CommentThreadGraphical thread, string serializedData)
        {
            var graphicalObject = JsonConvert.DeserializeObject<JSONReviewGraphicalObject>(serializedData);

            if (!String.IsNullOrEmpty(graphicalObject.Anchor))
            {
                thread.ObjectUniqueId = graphicalObject.Anchor;
                thread.Kind = TCommentThreadKind.ctkObjectSchematic;
            }

            // try to restore the thread kind if it's not defined
            if (thread.Kind == TCommentThreadKind.ctkText)
            {
                thread.Kind = TCommentThreadKind.ctkDesign;
            }

            if (graphicalObject.Vertices != null)
            {
                // Each inner vertex array becomes one polyline, drawn in red at normal line size.
                // ItemType keeps its default because this JSON carries no item type.
                foreach (JSONs.ReviewGraphicalObject.JSONPoint[] drawingElement in graphicalObject.Vertices)
                {
                    var vertices = drawingElement.Select(v => new Point(v.X, v.Y));
                    thread.AddDrawingItem(
                        new PolylineDrawingItem(vertices)
                        {
                            LineSize = TDrawingLineSize.dlsNormal,
                            Color = Color.Red // red is the default color
                        });
                }

                // When the Data map gave no area, the area is taken from the polylines' vertices,
                // skipping the first vertex of each polyline.
                if (thread.AreaLeft == 0 && thread.AreaTop == 0 && thread.AreaRight == 0 && thread.AreaBottom == 0)
                {
                    // The starting values are the extremes of int. The check below treats top and
                    // right still at Int32.MinValue as meaning no vertex was added, for example
                    // when every polyline has at most one vertex.
                    int left = Int32.MaxValue;
                    int top = Int32.MinValue;
                    int right = Int32.MinValue;
                    int bottom = Int32.MaxValue;

                    foreach (var drawingItem in thread.DrawingItems.OfType<PolylineDrawingItem>())
                    {
                        foreach (var vertex in drawingItem.Vertices.Skip(1)) // skip first empty point
                        {
                            GeometryUtils.UnionRect(vertex, ref left, ref top, ref right, ref bottom);
                        }
                    }

                    if (top != Int32.MinValue && right != Int32.MinValue)
                    {
                        // The area is the bounding rectangle of the vertices. For vertices
                        // (10,5) and (30,20) this gives left = 10, right = 30, top = 20 and bottom = 5.
                        thread.AreaLeft = left;
                        thread.AreaTop = top;
                        thread.AreaRight = right;
                        thread.AreaBottom = bottom;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the object id and both rectangles as decimal strings. The drawing is not written
        /// here, because it travels in the DTO's Drawing field.
        /// </summary>
        private static void GetGraphicalThreadData(CommentThreadGraphical thread, Dictionary<string, string> data)
        {
            data["ObjectUniqueID"] = thread.ObjectUniqueId;
            data["AreaLeft"] = thread.AreaLeft.ToString();
            data["AreaTop"] = thread.AreaTop.ToString();
            data["AreaRight"] = thread.AreaRight.ToString();
            data["AreaBottom"] = thread.AreaBottom.ToString();
            data["TextLeft"] = thread.TextLeft.ToString();
            data["TextTop"] = thread.TextTop.ToString();
            data["TextRight"] = thread.TextRight.ToString();
            data["TextBottom"] = thread.TextBottom.ToString();
        }

        // GRAPHICAL REVIEW OBJECTS CREATION

        private static CommentThreadGraphical CreateGraphicalThread(DTOCommentThread dtoThread)
        {
            // The order of steps matters. The Drawing must be read before the Data map so
            // SetGraphicalThreadData can decide whether to fall back to SerializedData, and Kind
            // must be set first so that fallback can refine it. A null or empty Data string parses
            // to an empty map, so every thread-data value takes its default.
            var commentThread = new CommentThreadGraphical();

            // base properties
            SetBasePropertiesFromDto(commentThread, dtoThread);

            // graphical properties
            SetGraphicalPropertiesFromDto(commentThread, dtoThread);

            // base/graphical thread data
            var data = ParameterUtils.ParseParametersStateString(dtoThread.Data);
            SetBaseThreadData(commentThread, data);
            SetGraphicalThreadData(commentThread, data);

            // comments
            commentThread.AddRangeComments(CreateCommentsData(dtoThread));

            return commentThread;
        }

        /// <summary>
        /// Builds only a thread header from a notification; Kind and comments are not set. Status
        /// is 1 only when ThreadStatus is exactly "False" (case-sensitive), and 0 for anything
        /// else, including null.
        /// </summary>
        private static CommentThreadGraphical CreateGraphicalThread(NotificationData data)
        {
            var thread = new CommentThreadGraphical
            {
                Guid = data.ThreadId,
                CreatedAt = data.ThreadDate,
                ModifiedAt = data.ThreadDate,
                DocumentUniqueId = data.DocumentUniqueId,
                EntityId = data.ManagedProjectId,
                Status = string.Equals(data.ThreadStatus, "False") ? 1 : 0
            };

            // Without ThreadData, the document id from the notification is kept. With ThreadData,
            // SetBaseThreadData overwrites DocumentUniqueId, using an empty string if that entry
            // is absent.
            if (!string.IsNullOrEmpty(data.ThreadData))
            {
                var threadData = ParameterUtils.ParseParametersStateString(data.ThreadData);
                SetBaseThreadData(thread, threadData);
                SetGraphicalThreadData(thread, threadData);
            }

            return thread;
        }

        #endregion

        #region Create methods for inbound entities

        /// <summary>
        /// The thread must be a CommentThreadGraphical, because it is cast to one for the graphical
        /// parts; any other type throws InvalidCastException.
        /// </summary>
        public static DTONewCommentThread CreateDtoCommentThread(CommentThread thread)
        {
            var result = new DTONewCommentThread();

            // Handling thread properties
            SetBasePropertiesToDto(thread, result);

            // Handling graphical properties
            SetGraphicalPropertiesToDto((CommentThreadGraphical)thread, result);

            // Handling mentions
            if (thread.Mentions?.Any() == true)
            {
                // Mentions are sent only when the thread has at least one; otherwise the DTO's
                // Mentions keeps its default.
                result.Mentions = thread.Mentions.Select(
                    m => CreateMentionOperation(m)).ToList();
            }

            // Handling base/graphical thread data
            var data = new Dictionary<string, string>();
            // Null or empty values are written as a space. A thread with no author therefore
            // produces "TextAuthorGUID= ", which ParseParametersStateString trims back to an empty
            // string.
            GetBaseThreadData(thread, data);
            GetGraphicalThreadData((CommentThreadGraphical)thread, data);
            // The base and graphical data always supply twelve entries.
            result.Data = ParameterUtils.JoinParametersIntoString(data);

            return result;
        }

        #endregion

        #region DTO SubEntities

        /// <summary>
        /// The integer mention type is cast to AclTrusteeType. CreateMentionOperation reverses the
        /// cast and also carries OperationType.
        /// </summary>
        public static Mention CreateMention(DTOMention dtoMention)
        {
            return new Mention
            {
                MentionGuid = dtoMention.MentionGuid,
                MentionType = (Melnotro.Sdk.DxpAppServer.Common.AclTrusteeType)dtoMention.MentionType
            };
        }

        public static DTOMentionOperation CreateMentionOperation(Mention mention)
        {
            return new DTOMentionOperation
            {
                MentionGuid = mention.MentionGuid,
                MentionType = (int)mention.MentionType,
                OperationType = mention.OperationType
            };
        }

        #endregion
        #endregion
    }
}
