using System;
using System.Collections.Generic;
using System.Linq;
using CSharpPlugin.Parts.Matings;
using CSharpPlugin.PCBLoad;
using RT_MBA.DataModel;
using RT_MBA.Types;
using RT_MBA2.SDK;
using SharpDX;

namespace CSharpPlugin.SDK
{
    /// <summary>A face of a component of a part, as the SDK names it.</summary>
    public class SdkFace
    {
        public SdkFace(int partId, int componentId, int faceId)
        {
            PartId = partId;
            ComponentId = componentId;
            FaceId = faceId;
        }

        public int PartId { get; }
        public int ComponentId { get; }
        public int FaceId { get; }
    }

    public class SdkComponent
    {
        public SdkComponent(int partId, int componentId)
        {
            PartId = partId;
            ComponentId = componentId;
        }

        public int PartId { get; }
        public int ComponentId { get; }
    }

    /// <summary>A mating item picked on a face, at one of its glyphs.</summary>
    public class SdkMatingItem : MatingItem
    {
        public SdkMatingItem(SdkFace face, int glyphIndex)
        {
            SuperassemblyUID = face.PartId;
            ComponentUID = face.ComponentId;
            FaceNum = face.FaceId;
            FaceGlyphIndex = glyphIndex;
        }
    }

    /// <summary>
    /// SDK objects handed to scripts wrap the editor's own objects; one adapter per (document,
    /// object), so the same object always comes back as the same SDK object.
    /// </summary>
    public abstract class SdkAdapter : IMBA2_SDK_CoreObject
    {
        protected SdkAdapter(Document document, object source)
        {
            Document = document;
            Source = source;
        }

        public Document Document { get; }
        public object Source { get; }

        public abstract TMBAObjectKind GetObjectKind();

        public IMBA2_SDK_Document GetDocument()
        {
            return Document;
        }
    }

    public class SdkDataModelAdapter : SdkAdapter, IMBA2_SDK_DataModel
    {
        public SdkDataModelAdapter(Document document, object dataModel) : base(document, dataModel)
        {
        }

        public override TMBAObjectKind GetObjectKind() => TMBAObjectKind.okDocument;

        public IMBA2_SDK_ArrayList GetParts()
        {
            return new SdkArrayList<IMBA_PartDataModel>(Document, ((MBA2DocumentDataModel)Source).GetSuperAssembliesList());
        }

        public IMBA2_SDK_ArrayList GetMates()
        {
            return new SdkArrayList<MatingPair>(Document, ((MBA2DocumentDataModel)Source).GetMates().GetMatesList());
        }
    }

    public class SdkPartAdapter : SdkAdapter, IMBA2_SDK_Part
    {
        public SdkPartAdapter(Document document, object part) : base(document, part)
        {
        }

        public PartDesignData Part => (PartDesignData)Source;

        public override TMBAObjectKind GetObjectKind() => TMBAObjectKind.okPart;
    }

    public class SdkComponentAdapter : SdkAdapter, IMBA2_SDK_Component
    {
        public SdkComponentAdapter(Document document, object component) : base(document, component)
        {
        }

        public SdkComponent SdkComponent => (SdkComponent)Source;

        public override TMBAObjectKind GetObjectKind() => TMBAObjectKind.okComponent;

        public int GetComponentId() => SdkComponent.ComponentId;

        public string GetName()
        {
            var component = Document.FindPart(SdkComponent.PartId)?.Components?.FirstOrDefault(c => c.InternalUID == SdkComponent.ComponentId);
            return component?.Designator;
        }

        public IMBA2_SDK_Part GetPart()
        {
            var part = Document.FindPart(SdkComponent.PartId);
            return part == null ? null : SdkHelper.GetAdapter<SdkPartAdapter>(Document, part);
        }
    }

    public class SdkFaceAdapter : SdkAdapter, IMBA2_SDK_Face
    {
        public SdkFaceAdapter(Document document, object face) : base(document, face)
        {
        }

        public SdkFace SdkFace => (SdkFace)Source;

        public override TMBAObjectKind GetObjectKind() => TMBAObjectKind.okFace;
    }

    public class SdkMatingItemAdapter : SdkAdapter, IMBA2_SDK_MatingItem
    {
        public SdkMatingItemAdapter(Document document, object item) : base(document, item)
        {
        }

        public MatingItem SdkMatingItem => (MatingItem)Source;

        public override TMBAObjectKind GetObjectKind() => TMBAObjectKind.okMatingItem;
    }

    public class SdkMatingPairAdapter : SdkAdapter, IMBA2_SDK_MatingPair
    {
        public SdkMatingPairAdapter(Document document, object pair) : base(document, pair)
        {
        }

        public MatingPair MatingPair => (MatingPair)Source;

        public override TMBAObjectKind GetObjectKind() => TMBAObjectKind.okMate;
    }

    /// <summary>A list of editor objects seen as SDK objects (parts or mates).</summary>
    public class SdkArrayList<T> : IMBA2_SDK_ArrayList
    {
        private readonly Document document;
        private readonly List<T> items;

        public SdkArrayList(Document document, IEnumerable<T> items)
        {
            this.document = document;
            this.items = items.ToList();
        }

        public int GetCount() => items.Count;

        public IMBA2_SDK_CoreObject GetItems(int argIndex)
        {
            object item = items[argIndex];
            if (item is MatingPair)
                return SdkHelper.GetAdapter<SdkMatingPairAdapter>(document, item);
            return SdkHelper.GetAdapter<SdkPartAdapter>(document, item);
        }
    }

    public static class SdkHelper
    {
        private static readonly Dictionary<Document, Dictionary<object, SdkAdapter>> adapters = new Dictionary<Document, Dictionary<object, SdkAdapter>>();

        public static T GetAdapter<T>(Document document, object source) where T : SdkAdapter
        {
            if (source == null)
                return null;
            Dictionary<object, SdkAdapter> cache;
            if (!adapters.TryGetValue(document, out cache))
                adapters.Add(document, cache = new Dictionary<object, SdkAdapter>());
            SdkAdapter adapter;
            if (!cache.TryGetValue(source, out adapter) || !(adapter is T))
                cache[source] = adapter = (T)Activator.CreateInstance(typeof(T), document, source);
            return (T)adapter;
        }

        public static void ClearAdaptersForDocument(Document document)
        {
            adapters.Remove(document);
        }

        /// <summary>Drops the adapters of parts and mates no longer in their document.</summary>
        public static void CleanupAdapterCachesIfNeed()
        {
            foreach (var documentCache in adapters)
            {
                var dataModel = documentCache.Key.GetState_DataModel() as MBA2DocumentDataModel;
                if (dataModel == null)
                    continue;
                var parts = new HashSet<object>(dataModel.GetSuperAssembliesList());
                var mates = new HashSet<object>(dataModel.GetMates().GetMatesList());
                foreach (var stale in documentCache.Value.Where(a => a.Value is SdkPartAdapter && !parts.Contains(a.Key) || a.Value is SdkMatingPairAdapter && !mates.Contains(a.Key)).Select(a => a.Key).ToList())
                    documentCache.Value.Remove(stale);
            }
        }

        /// <summary>The open project holding the document, else empty.</summary>
        public static string GetProjectFileNameFromDocumentPath(string documentPath)
        {
            var document = DXP.GlobalVars.DXPWorkSpace?.DM_GetDocumentFromPath(documentPath);
            return document?.DM_Project()?.DM_ProjectFullPath() ?? string.Empty;
        }

        public static Matrix ToMat4(TMBAMat4 m)
        {
            return new Matrix(
                (float)m.M11, (float)m.M12, (float)m.M13, (float)m.M14,
                (float)m.M21, (float)m.M22, (float)m.M23, (float)m.M24,
                (float)m.M31, (float)m.M32, (float)m.M33, (float)m.M34,
                (float)m.M41, (float)m.M42, (float)m.M43, (float)m.M44);
        }

        public static MatingSettings ToMateSettings(TMBAMateSettings settings)
        {
            return new MatingSettings { XOffset = settings.Offset.X, YOffset = settings.Offset.Y, ZOffset = settings.Offset.Z, Rotation = settings.Rotation };
        }
    }
}
