/*
 * Presents a room tied to a component class as a workspace object. The layer and bounds are fixed
 * at construction. The name and scope expression are filled in later through the setters, and
 * DM_SetRoomPCBHandle attaches the PCB primitive afterwards. The DM_ getters return these stored
 * values, and the descriptor string is assembled from them.
 */
using Melnotro.Sch.Compilation.Adapters.Extension;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.SignalCreator.Model;
using RT_Workspace;
using TV6_Layer = RT_PCB.TV6_Layer;

namespace Melnotro.Sch.Compilation.Adapters;

public class RoomAdapter : BaseAdapter, IRoom, IRoomExt
{
    /// <summary>
    /// May be null; HasComponentClass and GetComponentClassId both check for that.
    /// </summary>
    private readonly ComponentClassAdapter ownerComponentClass;

    //we store owner document, because we sould not construct any c# interface objects inside of RT interface
    //but string should be ok too. anyway.
    private readonly IDocument ownerDocument;

    //Alwayz fixed
    private readonly TV6_Layer layer = TV6_Layer.eTopLayer;

    //Very big or small, we do not care because of rules stuff and fixed values. seems to be default values
    private readonly int lx = 0;
    private readonly int ly = 0;
    private readonly int hx = 20000000;
    private readonly int hy = 10000000;

    //Other values
    private string roomName;
    private string scope1Expression;

    //for UDM
    private RT_PCB.IPCB_Primitive pcbRoomHandle;

    public RoomAdapter(Layer3Id id, ComponentClassAdapter ownerComponentClass, IDocument ownerDocument) : base(id)
    {
        this.ownerComponentClass = ownerComponentClass;
        this.ownerDocument = ownerDocument;
    }

    internal override IDMObjectType ObjectType()
    {
        return IDMObjectType.eRoom;
    }

    public void SetRoomName(string roomName)
    {
        this.roomName = roomName;
    }

    public void SetScope1Expression(string expression)
    {
        this.scope1Expression = expression;
    }

    public override string DM_LongDescriptorString()
    {
        // An empty or null name or scope is dropped together with its leading space. For example,
        // name "R1" and scope "InComponentClass('X')" give "Room R1
        // (Scope=InComponentClass('X'))", then a space and the layer text.
        var name = string.IsNullOrEmpty(roomName) ? string.Empty : $" {roomName}";
        var scope1 = string.IsNullOrEmpty(scope1Expression) ? string.Empty : $" (Scope={scope1Expression})";
        // The layer text is looked up in Pcbtypes.Consts.cLayerStrings using the fixed top layer.
        return $"Room{name}{scope1} {Pcbtypes.Consts.cLayerStrings[layer]}";
    }

    public override IDocument DM_OwnerDocument()
    {
        return ownerDocument;
    }

    public override TWorkspaceObjectId DM_ObjectKind()
    {
        return TWorkspaceObjectId.eWO_Room;
    }

    public int DM_LX()
    {
        return lx;
    }

    public int DM_LY()
    {
        return ly;
    }

    public int DM_HX()
    {
        return hx;
    }

    public int DM_HY()
    {
        return hy;
    }

    public string DM_RoomName()
    {
        return roomName;
    }

    public string DM_Scope1Expression()
    {
        return scope1Expression;
    }

    public int DM_Layer()
    {
        return (int) layer;
    }

    public void DM_SetRoomPCBHandle(object argPCBRoomHandle)
    {
        // The as cast stores null for a handle of any other type, so DM_PcbHandle then behaves as
        // though no handle had been set.
        pcbRoomHandle = argPCBRoomHandle as RT_PCB.IPCB_Primitive;
    }

    public override string /*PIDMPCBHandle*/ DM_PcbHandle()
    {
        // Until a handle is set, the ?. operator passes null to GetValueToReturn.
        return UDMUtils.GetValueToReturn(pcbRoomHandle?.GetState_Handle());
    }

    #region Extension

    public bool HasComponentClass()
    {
        return ownerComponentClass != null;
    }

    public string GetComponentClassId()
    {
        // Returns null when the room has no owning component class.
        return ownerComponentClass?.DM_Name();
    }

    #endregion Extension
}
