/*
 * Defines the static tables that give the EDIF lexer its vocabulary and nesting rules, and the
 * static constructor that turns them into lookup structures. TokenDef and ContextDef name every
 * bare-word token and every bracketed keyword with its code. The Tokens_ and Contexts_ arrays
 * list, per context, which tokens and which child keywords are valid, and ValidTokens and
 * ValidContexts tie each list to its context code. At type initialization, the hash builders index
 * tokens and contexts by code and register all names in the case-insensitive keyword map; the tree
 * builders then attach the lists to the Context objects. Entries wrapped in Once become children
 * that may appear only once per enclosing bracket.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using MELMELIA.Common;

// ReSharper disable once CheckNamespace
namespace MELMELIA.NetList.Edif.Lexer
{
    /// <summary>EDIF lexer</summary>
    partial class EdifLexer
    {
        /// <summary>
        /// Token objects indexed by code, built by BuildTokenHash. Codes with no TokenDef entry
        /// leave null slots.
        /// </summary>
        static readonly Token[] m_tokens;
        /// <summary>
        /// Context objects indexed by code, built by BuildContextHash. The lexer's constructor
        /// takes slot 0 as its bottom record, and the tree builders look up every table code here.
        /// </summary>
        static readonly Context[] m_contexts;
        /// <summary>
        /// Maps any casing of a registered name to the stored spelling. Dictionary.Add throws on a
        /// repeat, so every token and context name must be distinct, ignoring case, or type
        /// initialization fails.
        /// </summary>
        static readonly Dictionary<string, string> m_keywords = new Dictionary<string, string>( System.StringComparer.InvariantCultureIgnoreCase );

        #region Tokens

        /// <summary>
        /// Bare words that some contexts turn from IDENT into their own codes. A new word needs an
        /// entry here and in the Tokens_ list of each context that accepts it; an entry here alone
        /// gives it no context that accepts it.
        /// </summary>
        static readonly Token[] TokenDef =
        {
            new Token( "angle", EdifToken.ANGLE ),
            new Token( "behavior", EdifToken.BEHAVIOR ),
            new Token( "calculated", EdifToken.CALCULATED ),
            new Token( "capacitance", EdifToken.CAPACITANCE ),
            new Token( "centercenter", EdifToken.CENTERCENTER ),
            new Token( "centerleft", EdifToken.CENTERLEFT ),
            new Token( "centerright", EdifToken.CENTERRIGHT ),
            new Token( "charge", EdifToken.CHARGE ),
            new Token( "conductance", EdifToken.CONDUCTANCE ),
            new Token( "current", EdifToken.CURRENT ),
            new Token( "distance", EdifToken.DISTANCE ),
            new Token( "document", EdifToken.DOCUMENT ),
            new Token( "energy", EdifToken.ENERGY ),
            new Token( "extend", EdifToken.EXTEND ),
            new Token( "flux", EdifToken.FLUX ),
            new Token( "frequency", EdifToken.FREQUENCY ),
            new Token( "generic", EdifToken.GENERIC ),
            new Token( "graphic", EdifToken.GRAPHIC ),
            new Token( "inductance", EdifToken.INDUCTANCE ),
            new Token( "inout", EdifToken.INOUT ),
            new Token( "input", EdifToken.INPUT_T ),
            new Token( "logicmodel", EdifToken.LOGICMODEL ),
            new Token( "lowercenter", EdifToken.LOWERCENTER ),
            new Token( "lowerleft", EdifToken.LOWERLEFT ),
            new Token( "lowerright", EdifToken.LOWERRIGHT ),
            new Token( "masklayout", EdifToken.MASKLAYOUT ),
            new Token( "mass", EdifToken.MASS ),
            new Token( "measured", EdifToken.MEASURED ),
            new Token( "mx", EdifToken.MX ),
            new Token( "mxr90", EdifToken.MXR90 ),
            new Token( "my", EdifToken.MY ),
            new Token( "myr90", EdifToken.MYR90 ),
            new Token( "netlist", EdifToken.NETLIST ),
            new Token( "output", EdifToken.OUTPUT ),
            new Token( "pcblayout", EdifToken.PCBLAYOUT ),
            new Token( "power", EdifToken.POWER ),
            new Token( "r0", EdifToken.R0 ),
            new Token( "r180", EdifToken.R180 ),
            new Token( "r270", EdifToken.R270 ),
            new Token( "r90", EdifToken.R90 ),
            new Token( "required", EdifToken.REQUIRED ),
            new Token( "resistance", EdifToken.RESISTANCE ),
            new Token( "ripper", EdifToken.RIPPER ),
            new Token( "round", EdifToken.ROUND ),
            new Token( "schematic", EdifToken.SCHEMATIC ),
            new Token( "stranger", EdifToken.STRANGER ),
            new Token( "symbolic", EdifToken.SYMBOLIC ),
            new Token( "temperature", EdifToken.TEMPERATURE ),
            new Token( "tie", EdifToken.TIE ),
            new Token( "time", EdifToken.TIME ),
            new Token( "truncate", EdifToken.TRUNCATE ),
            new Token( "uppercenter", EdifToken.UPPERCENTER ),
            new Token( "upperleft", EdifToken.UPPERLEFT ),
            new Token( "upperright", EdifToken.UPPERRIGHT ),
            new Token( "voltage", EdifToken.VOLTAGE ),
        };

        /// <summary>
        /// Accepted directly inside '(celltype'. '(cellType GENERIC)' returns GENERIC, since both
        /// the keyword and the word are matched ignoring case.
        /// </summary>
        static readonly EdifToken[] Tokens_CellType =
        {
            EdifToken.GENERIC,
            EdifToken.TIE,
            EdifToken.RIPPER
        };

        /// <summary>
        /// The same three words as Tokens_EndType. Both contexts receive the same Token objects
        /// from m_tokens.
        /// </summary>
        static readonly EdifToken[] Tokens_CornerType =
        {
            EdifToken.EXTEND,
            EdifToken.TRUNCATE,
            EdifToken.ROUND
        };

        /// <summary>
        /// Words for '(derivation', which the tables list under netdelay, portdelay and timing.
        /// </summary>
        static readonly EdifToken[] Tokens_Derivation =
        {
            EdifToken.CALCULATED,
            EdifToken.MEASURED,
            EdifToken.REQUIRED
        };

        /// <summary>
        /// Inside '(direction', the word 'input' returns INPUT_T; the enum name differs from the
        /// spelling registered in TokenDef. Direction is once-only inside a port.
        /// </summary>
        static readonly EdifToken[] Tokens_Direction =
        {
            EdifToken.INOUT,
            EdifToken.INPUT_T,
            EdifToken.OUTPUT
        };

        /// <summary>
        /// Shares its words with corner type, so '(endType ROUND)' and '(cornerType ROUND)' both
        /// return ROUND.
        /// </summary>
        static readonly EdifToken[] Tokens_EndType =
        {
            EdifToken.EXTEND,
            EdifToken.TRUNCATE,
            EdifToken.ROUND
        };

        /// <summary>
        /// The nine placement words for '(justify', which is listed as a child of display.
        /// </summary>
        static readonly EdifToken[] Tokens_Justify =
        {
            EdifToken.CENTERCENTER,
            EdifToken.CENTERLEFT,
            EdifToken.CENTERRIGHT,
            EdifToken.LOWERCENTER,
            EdifToken.LOWERLEFT,
            EdifToken.LOWERRIGHT,
            EdifToken.UPPERCENTER,
            EdifToken.UPPERLEFT,
            EdifToken.UPPERRIGHT
        };

        /// <summary>
        /// Words for '(orientation', which is listed under display and transform. Outside those,
        /// 'R90' lexes as IDENT.
        /// </summary>
        static readonly EdifToken[] Tokens_Orientation =
        {
            EdifToken.R0,
            EdifToken.R90,
            EdifToken.R180,
            EdifToken.R270,
            EdifToken.MX,
            EdifToken.MY,
            EdifToken.MXR90,
            EdifToken.MYR90
        };

        /// <summary>
        /// Measures accepted by '(unit', which opens under scale and, as a once-only child, under
        /// property.
        /// </summary>
        static readonly EdifToken[] Tokens_Unit =
        {
            EdifToken.DISTANCE,
            EdifToken.CAPACITANCE,
            EdifToken.CURRENT,
            EdifToken.RESISTANCE,
            EdifToken.TEMPERATURE,
            EdifToken.TIME,
            EdifToken.VOLTAGE,
            EdifToken.MASS,
            EdifToken.FREQUENCY,
            EdifToken.INDUCTANCE,
            EdifToken.ENERGY,
            EdifToken.POWER,
            EdifToken.CHARGE,
            EdifToken.CONDUCTANCE,
            EdifToken.FLUX,
            EdifToken.ANGLE
        };

        /// <summary>
        /// Words for '(viewtype', a child of view; 'NETLIST' there returns NETLIST instead of
        /// IDENT.
        /// </summary>
        static readonly EdifToken[] Tokens_ViewType =
    {
            EdifToken.NETLIST,
            EdifToken.MASKLAYOUT,
            EdifToken.PCBLAYOUT,
            EdifToken.SCHEMATIC,
            EdifToken.SYMBOLIC,
            EdifToken.BEHAVIOR,
            EdifToken.LOGICMODEL,
            EdifToken.DOCUMENT,
            EdifToken.GRAPHIC,
            EdifToken.STRANGER
        };

        /// <summary>
        /// Links each token list to its context for BuildTokenTree. It must stay below the Tokens_
        /// arrays: static initializers in one file run in textual order, and an array declared
        /// further down would still be null here.
        /// </summary>
        static ContextTokens[] ValidTokens =
        {
            new ContextTokens( Tokens_CellType, EdifToken.CELLTYPE ),
            new ContextTokens( Tokens_CornerType, EdifToken.CORNERTYPE ),
            new ContextTokens( Tokens_Derivation, EdifToken.DERIVATION ),

            new ContextTokens( Tokens_Direction, EdifToken.DIRECTION ),
            new ContextTokens( Tokens_EndType, EdifToken.ENDTYPE ),
            new ContextTokens( Tokens_Justify, EdifToken.JUSTIFY ),

            new ContextTokens( Tokens_Orientation, EdifToken.ORIENTATION ),
            new ContextTokens( Tokens_Unit, EdifToken.UNIT ),
            new ContextTokens( Tokens_ViewType, EdifToken.VIEWTYPE ),
        };

        #endregion

        #region Contexts

        /// <summary>
        /// Every keyword that can open a specific context, with its code. The first entry has an
        /// empty name and code EOF. ValidContexts gives it Contexts_NULL, so it accepts only 'edif'
        /// as a child. Each name here is also added to m_keywords, so it must not match a TokenDef
        /// name.
        /// </summary>
        static readonly Context[] ContextDef =
        {
            new Context( "", EdifToken.EOF ),
            new Context( "acload", EdifToken.ACLOAD ),
            new Context( "after", EdifToken.AFTER ),
            new Context( "annotate", EdifToken.ANNOTATE ),
            new Context( "apply", EdifToken.APPLY ),
            new Context( "arc", EdifToken.ARC ),
            new Context( "array", EdifToken.ARRAY ),
            new Context( "arraymacro", EdifToken.ARRAYMACRO ),
            new Context( "arrayrelatedinfo", EdifToken.ARRAYRELATEDINFO ),
            new Context( "arraysite", EdifToken.ARRAYSITE ),
            new Context( "atleast", EdifToken.ATLEAST ),
            new Context( "atmost", EdifToken.ATMOST ),
            new Context( "author", EdifToken.AUTHOR ),
            new Context( "basearray", EdifToken.BASEARRAY ),
            new Context( "becomes", EdifToken.BECOMES ),
            new Context( "between", EdifToken.BETWEEN ),
            new Context( "boolean", EdifToken.BOOLEAN_T ),
            new Context( "booleandisplay", EdifToken.BOOLEANDISPLAY ),
            new Context( "booleanmap", EdifToken.BOOLEANMAP ),
            new Context( "borderpattern", EdifToken.BORDERPATTERN ),
            new Context( "borderwidth", EdifToken.BORDERWIDTH ),
            new Context( "boundingbox", EdifToken.BOUNDINGBOX ),
            new Context( "cell", EdifToken.CELL ),
            new Context( "cellref", EdifToken.CELLREF ),
            new Context( "celltype", EdifToken.CELLTYPE ),
            new Context( "change", EdifToken.CHANGE ),
            new Context( "circle", EdifToken.CIRCLE ),
            new Context( "color", EdifToken.COLOR ),
            new Context( "comment", EdifToken.COMMENT ),
            new Context( "commentgraphics", EdifToken.COMMENTGRAPHICS ),
            new Context( "compound", EdifToken.COMPOUND ),
            new Context( "connectlocation", EdifToken.CONNECTLOCATION ),
            new Context( "contents", EdifToken.CONTENTS ),
            new Context( "cornertype", EdifToken.CORNERTYPE ),
            new Context( "criticality", EdifToken.CRITICALITY ),
            new Context( "currentmap", EdifToken.CURRENTMAP ),
            new Context( "curve", EdifToken.CURVE ),
            new Context( "cycle", EdifToken.CYCLE ),
            new Context( "dataorigin", EdifToken.DATAORIGIN ),
            new Context( "dcfaninload", EdifToken.DCFANINLOAD ),
            new Context( "dcfanoutload", EdifToken.DCFANOUTLOAD ),
            new Context( "dcmaxfanin", EdifToken.DCMAXFANIN ),
            new Context( "dcmaxfanout", EdifToken.DCMAXFANOUT ),
            new Context( "delay", EdifToken.DELAY ),
            new Context( "delta", EdifToken.DELTA ),
            new Context( "derivation", EdifToken.DERIVATION ),
            new Context( "design", EdifToken.DESIGN ),
            new Context( "designator", EdifToken.DESIGNATOR ),
            new Context( "difference", EdifToken.DIFFERENCE_T ),
            new Context( "direction", EdifToken.DIRECTION ),
            new Context( "display", EdifToken.DISPLAY ),
            new Context( "dominates", EdifToken.DOMINATES ),
            new Context( "dot", EdifToken.DOT ),
            new Context( "duration", EdifToken.DURATION ),
            new Context( "e", EdifToken.E ),
            new Context( "edif", EdifToken.EDIF ),
            new Context( "ediflevel", EdifToken.EDIFLEVEL ),
            new Context( "edifversion", EdifToken.EDIFVERSION ),
            new Context( "enclosuredistance", EdifToken.ENCLOSUREDISTANCE ),
            new Context( "endtype", EdifToken.ENDTYPE ),
            new Context( "entry", EdifToken.ENTRY ),
            new Context( "event", EdifToken.EVENT ),
            new Context( "exactly", EdifToken.EXACTLY ),
            new Context( "external", EdifToken.EXTERNAL ),
            new Context( "fabricate", EdifToken.FABRICATE ),
            new Context( "false", EdifToken.FALSE_T ),
            new Context( "figure", EdifToken.FIGURE ),
            new Context( "figurearea", EdifToken.FIGUREAREA ),
            new Context( "figuregroup", EdifToken.FIGUREGROUP ),
            new Context( "figuregroupobject", EdifToken.FIGUREGROUPOBJECT ),
            new Context( "figuregroupoverride", EdifToken.FIGUREGROUPOVERRIDE ),
            new Context( "figuregroupref", EdifToken.FIGUREGROUPREF ),
            new Context( "figureperimeter", EdifToken.FIGUREPERIMETER ),
            new Context( "figurewidth", EdifToken.FIGUREWIDTH ),
            new Context( "fillpattern", EdifToken.FILLPATTERN ),
            new Context( "follow", EdifToken.FOLLOW ),
            new Context( "forbiddenevent", EdifToken.FORBIDDENEVENT ),
            new Context( "globalportref", EdifToken.GLOBALPORTREF ),
            new Context( "greaterthan", EdifToken.GREATERTHAN ),
            new Context( "gridmap", EdifToken.GRIDMAP ),
            new Context( "ignore", EdifToken.IGNORE_T ),
            new Context( "includefiguregroup", EdifToken.INCLUDEFIGUREGROUP ),
            new Context( "initial", EdifToken.INITIAL ),
            new Context( "instance", EdifToken.INSTANCE ),
            new Context( "instancebackannotate", EdifToken.INSTANCEBACKANNOTATE ),
            new Context( "instancegroup", EdifToken.INSTANCEGROUP ),
            new Context( "instancemap", EdifToken.INSTANCEMAP ),
            new Context( "instanceref", EdifToken.INSTANCEREF ),
            new Context( "integer", EdifToken.INTEGER ),
            new Context( "integerdisplay", EdifToken.INTEGERDISPLAY ),
            new Context( "interface", EdifToken.INTERFACE ),
            new Context( "interfiguregroupspacing", EdifToken.INTERFIGUREGROUPSPACING ),
            new Context( "intersection", EdifToken.INTERSECTION ),
            new Context( "intrafiguregroupspacing", EdifToken.INTRAFIGUREGROUPSPACING ),
            new Context( "inverse", EdifToken.INVERSE ),
            new Context( "isolated", EdifToken.ISOLATED ),
            new Context( "joined", EdifToken.JOINED ),
            new Context( "justify", EdifToken.JUSTIFY ),
            new Context( "keyworddisplay", EdifToken.KEYWORDDISPLAY ),
            new Context( "keywordlevel", EdifToken.KEYWORDLEVEL ),
            new Context( "keywordmap", EdifToken.KEYWORDMAP ),
            new Context( "lessthan", EdifToken.LESSTHAN ),
            new Context( "library", EdifToken.LIBRARY ),
            new Context( "libraryref", EdifToken.LIBRARYREF ),
            new Context( "listofnets", EdifToken.LISTOFNETS ),
            new Context( "listofports", EdifToken.LISTOFPORTS ),
            new Context( "loaddelay", EdifToken.LOADDELAY ),
            new Context( "logicassign", EdifToken.LOGICASSIGN ),
            new Context( "logicinput", EdifToken.LOGICINPUT ),
            new Context( "logiclist", EdifToken.LOGICLIST ),
            new Context( "logicmapinput", EdifToken.LOGICMAPINPUT ),
            new Context( "logicmapoutput", EdifToken.LOGICMAPOUTPUT ),
            new Context( "logiconeof", EdifToken.LOGICONEOF ),
            new Context( "logicoutput", EdifToken.LOGICOUTPUT ),
            new Context( "logicport", EdifToken.LOGICPORT ),
            new Context( "logicref", EdifToken.LOGICREF ),
            new Context( "logicvalue", EdifToken.LOGICVALUE ),
            new Context( "logicwaveform", EdifToken.LOGICWAVEFORM ),
            new Context( "maintain", EdifToken.MAINTAIN ),
            new Context( "match", EdifToken.MATCH ),
            new Context( "member", EdifToken.MEMBER ),
            new Context( "minomax", EdifToken.MINOMAX ),
            new Context( "minomaxdisplay", EdifToken.MINOMAXDISPLAY ),
            new Context( "mnm", EdifToken.MNM ),
            new Context( "multiplevalueset", EdifToken.MULTIPLEVALUESET ),
            new Context( "mustjoin", EdifToken.MUSTJOIN ),
            new Context( "name", EdifToken.NAME ),
            new Context( "net", EdifToken.NET ),
            new Context( "netbackannotate", EdifToken.NETBACKANNOTATE ),
            new Context( "netbundle", EdifToken.NETBUNDLE ),
            new Context( "netdelay", EdifToken.NETDELAY ),
            new Context( "netgroup", EdifToken.NETGROUP ),
            new Context( "netmap", EdifToken.NETMAP ),
            new Context( "netref", EdifToken.NETREF ),
            new Context( "nochange", EdifToken.NOCHANGE ),
            new Context( "nonpermutable", EdifToken.NONPERMUTABLE ),
            new Context( "notallowed", EdifToken.NOTALLOWED ),
            new Context( "notchspacing", EdifToken.NOTCHSPACING ),
            new Context( "number", EdifToken.NUMBER ),
            new Context( "numberdefinition", EdifToken.NUMBERDEFINITION ),
            new Context( "numberdisplay", EdifToken.NUMBERDISPLAY ),
            new Context( "offpageconnector", EdifToken.OFFPAGECONNECTOR ),
            new Context( "offsetevent", EdifToken.OFFSETEVENT ),
            new Context( "openshape", EdifToken.OPENSHAPE ),
            new Context( "orientation", EdifToken.ORIENTATION ),
            new Context( "origin", EdifToken.ORIGIN ),
            new Context( "overhangdistance", EdifToken.OVERHANGDISTANCE ),
            new Context( "overlapdistance", EdifToken.OVERLAPDISTANCE ),
            new Context( "oversize", EdifToken.OVERSIZE ),
            new Context( "owner", EdifToken.OWNER ),
            new Context( "page", EdifToken.PAGE ),
            new Context( "pagesize", EdifToken.PAGESIZE ),
            new Context( "parameter", EdifToken.PARAMETER ),
            new Context( "parameterassign", EdifToken.PARAMETERASSIGN ),
            new Context( "parameterdisplay", EdifToken.PARAMETERDISPLAY ),
            new Context( "path", EdifToken.PATH ),
            new Context( "pathdelay", EdifToken.PATHDELAY ),
            new Context( "pathwidth", EdifToken.PATHWIDTH ),
            new Context( "permutable", EdifToken.PERMUTABLE ),
            new Context( "physicaldesignrule", EdifToken.PHYSICALDESIGNRULE ),
            new Context( "plug", EdifToken.PLUG ),
            new Context( "point", EdifToken.POINT_T ),
            new Context( "pointdisplay", EdifToken.POINTDISPLAY ),
            new Context( "pointlist", EdifToken.POINTLIST ),
            new Context( "polygon", EdifToken.POLYGON ),
            new Context( "port", EdifToken.PORT ),
            new Context( "portbackannotate", EdifToken.PORTBACKANNOTATE ),
            new Context( "portbundle", EdifToken.PORTBUNDLE ),
            new Context( "portdelay", EdifToken.PORTDELAY ),
            new Context( "portgroup", EdifToken.PORTGROUP ),
            new Context( "portimplementation", EdifToken.PORTIMPLEMENTATION ),
            new Context( "portinstance", EdifToken.PORTINSTANCE ),
            new Context( "portlist", EdifToken.PORTLIST ),
            new Context( "portlistalias", EdifToken.PORTLISTALIAS ),
            new Context( "portmap", EdifToken.PORTMAP ),
            new Context( "portref", EdifToken.PORTREF ),
            new Context( "program", EdifToken.PROGRAM ),
            new Context( "property", EdifToken.PROPERTY ),
            new Context( "propertydisplay", EdifToken.PROPERTYDISPLAY ),
            new Context( "protectionframe", EdifToken.PROTECTIONFRAME ),
            new Context( "pt", EdifToken.PT ),
            new Context( "rangevector", EdifToken.RANGEVECTOR ),
            new Context( "rectangle", EdifToken.RECTANGLE ),
            new Context( "rectanglesize", EdifToken.RECTANGLESIZE ),
            new Context( "rename", EdifToken.RENAME ),
            new Context( "resolves", EdifToken.RESOLVES ),
            new Context( "scale", EdifToken.SCALE ),
            new Context( "scalex", EdifToken.SCALEX ),
            new Context( "scaley", EdifToken.SCALEY ),
            new Context( "section", EdifToken.SECTION ),
            new Context( "shape", EdifToken.SHAPE ),
            new Context( "simulate", EdifToken.SIMULATE ),
            new Context( "simulationinfo", EdifToken.SIMULATIONINFO ),
            new Context( "singlevalueset", EdifToken.SINGLEVALUESET ),
            new Context( "site", EdifToken.SITE ),
            new Context( "socket", EdifToken.SOCKET ),
            new Context( "socketset", EdifToken.SOCKETSET ),
            new Context( "status", EdifToken.STATUS ),
            new Context( "steady", EdifToken.STEADY ),
            new Context( "string", EdifToken.STRING ),
            new Context( "stringdisplay", EdifToken.STRINGDISPLAY ),
            new Context( "strong", EdifToken.STRONG ),
            new Context( "symbol", EdifToken.SYMBOL ),
            new Context( "symmetry", EdifToken.SYMMETRY ),
            new Context( "table", EdifToken.TABLE ),
            new Context( "tabledefault", EdifToken.TABLEDEFAULT ),
            new Context( "technology", EdifToken.TECHNOLOGY_T ),
            new Context( "textheight", EdifToken.TEXTHEIGHT ),
            new Context( "timeinterval", EdifToken.TIMEINTERVAL ),
            new Context( "timestamp", EdifToken.TIMESTAMP ),
            new Context( "timing", EdifToken.TIMING ),
            new Context( "transform", EdifToken.TRANSFORM ),
            new Context( "transition", EdifToken.TRANSITION ),
            new Context( "trigger", EdifToken.TRIGGER ),
            new Context( "true", EdifToken.TRUE_T ),
            new Context( "unconstrained", EdifToken.UNCONSTRAINED ),
            new Context( "undefined", EdifToken.UNDEFINED ),
            new Context( "union", EdifToken.UNION ),
            new Context( "unit", EdifToken.UNIT ),
            new Context( "unused", EdifToken.UNUSED ),
            new Context( "userdata", EdifToken.USERDATA ),
            new Context( "version", EdifToken.VERSION ),
            new Context( "view", EdifToken.VIEW ),
            new Context( "viewlist", EdifToken.VIEWLIST ),
            new Context( "viewmap", EdifToken.VIEWMAP ),
            new Context( "viewref", EdifToken.VIEWREF ),
            new Context( "viewtype", EdifToken.VIEWTYPE ),
            new Context( "visible", EdifToken.VISIBLE ),
            new Context( "voltagemap", EdifToken.VOLTAGEMAP ),
            new Context( "wavevalue", EdifToken.WAVEVALUE ),
            new Context( "weak", EdifToken.WEAK ),
            new Context( "weakjoined", EdifToken.WEAKJOINED ),
            new Context( "when", EdifToken.WHEN ),
            new Context( "written", EdifToken.WRITTEN )
        };

        /*
         *  Child context headers
         */

        static readonly EdifToken[] Contexts_NULL =
        {
            EdifToken.EDIF,
        };

        /// <summary>
        /// Children of '(edif'. Status is once-only, so a second '(STATUS' directly inside one
        /// '(edif' throws ParseException, naming the keyword as written and the enclosing context.
        /// </summary>
        static readonly EdifToken[] Contexts_Edif =
        {
            EdifToken.LIBRARY,
            EdifToken.RENAME,
            EdifToken.EDIFVERSION,
            EdifToken.EDIFLEVEL,
            EdifToken.KEYWORDMAP,
            Once( EdifToken.STATUS ),
            EdifToken.DESIGN,
            EdifToken.EXTERNAL,
            EdifToken.COMMENT,
            EdifToken.NAME,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(acload', which is itself once-only under port, portinstance and
        /// portbackannotate.
        /// </summary>
        static readonly EdifToken[] Contexts_AcLoad =
        {
            EdifToken.MNM,
            EdifToken.E,
            EdifToken.MINOMAXDISPLAY,
        };

        /// <summary>
        /// Children of '(after', listed under '(when'. It shares the follow, maintain and
        /// logicassign entries of Contexts_When.
        /// </summary>
        static readonly EdifToken[] Contexts_After =
        {
            EdifToken.MNM,
            EdifToken.E,
            EdifToken.FOLLOW,
            EdifToken.MAINTAIN,
            EdifToken.LOGICASSIGN,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(annotate' accepts stringdisplay as its single child; annotate is listed under
        /// commentgraphics and symbol.
        /// </summary>
        static readonly EdifToken[] Contexts_Annotate =
        {
            EdifToken.STRINGDISPLAY,
        };

        /// <summary>
        /// Children of '(apply', which opens inside '(simulate'. Cycle has duration as its own
        /// child.
        /// </summary>
        static readonly EdifToken[] Contexts_Apply =
        {
            EdifToken.CYCLE,
            EdifToken.LOGICINPUT,
            EdifToken.LOGICOUTPUT,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(arc' accepts pt. Pt has no ValidContexts row, so BuildContextTree gives it no child
        /// list.
        /// </summary>
        static readonly EdifToken[] Contexts_Arc =
        {
            EdifToken.PT,
        };

        /// <summary>
        /// Array takes a name or rename. It is listed under instance, net, netbundle,
        /// offpageconnector, page, parameter, port, portbundle and portlistalias, and is once-only
        /// in none of them.
        /// </summary>
        static readonly EdifToken[] Contexts_Array =
        {
            EdifToken.RENAME,
            EdifToken.NAME,
        };

        /// <summary>
        /// '(arraymacro' takes plug children. Plug in turn takes socketset, and socketset takes
        /// site and symmetry.
        /// </summary>
        static readonly EdifToken[] Contexts_ArrayMacro =
        {
            EdifToken.PLUG,
        };

        /// <summary>
        /// Children of '(arrayrelatedinfo', which is once-only inside an interface. Basearray has
        /// no child list of its own.
        /// </summary>
        static readonly EdifToken[] Contexts_ArrayRelatedInfo =
        {
            EdifToken.BASEARRAY,
            EdifToken.ARRAYSITE,
            EdifToken.ARRAYMACRO,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(arraysite' takes socket, whose own child is symmetry.
        /// </summary>
        static readonly EdifToken[] Contexts_ArraySite =
        {
            EdifToken.SOCKET,
        };

        /// <summary>
        /// A bound with 'e' as its single child. This array is separate from Contexts_AtMost, so
        /// changing one leaves the other alone.
        /// </summary>
        static readonly EdifToken[] Contexts_AtLeast =
        {
            EdifToken.E,
        };

        /// <summary>
        /// Used, like atleast, in between, rangevector, singlevalueset and the design-rule
        /// contexts.
        /// </summary>
        static readonly EdifToken[] Contexts_AtMost =
        {
            EdifToken.E,
        };

        /// <summary>
        /// Children of '(becomes', listed under change, event, netdelay, portdelay and steady.
        /// </summary>
        static readonly EdifToken[] Contexts_Becomes =
        {
            EdifToken.NAME,
            EdifToken.LOGICLIST,
            EdifToken.LOGICONEOF,
        };

        /// <summary>
        /// The four one-sided bounds. Exactly is not among them, so it is not accepted as a child
        /// of between.
        /// </summary>
        static readonly EdifToken[] Contexts_Between =
        {
            EdifToken.ATLEAST,
            EdifToken.GREATERTHAN,
            EdifToken.ATMOST,
            EdifToken.LESSTHAN,
        };

        /// <summary>
        /// Lists boolean itself, so '(boolean (boolean (true)))' nests to any depth, with each
        /// level pushing its own record.
        /// </summary>
        static readonly EdifToken[] Contexts_Boolean =
        {
            EdifToken.FALSE_T,
            EdifToken.TRUE_T,
            EdifToken.BOOLEANDISPLAY,
            EdifToken.BOOLEAN_T,
        };

        /// <summary>
        /// Children of '(booleandisplay': the two values plus display. It is listed under boolean.
        /// </summary>
        static readonly EdifToken[] Contexts_BooleanDisplay =
        {
            EdifToken.FALSE_T,
            EdifToken.TRUE_T,
            EdifToken.DISPLAY,
        };

        /// <summary>
        /// '(booleanmap' takes true or false, and is once-only under logicvalue.
        /// </summary>
        static readonly EdifToken[] Contexts_BooleanMap =
        {
            EdifToken.FALSE_T,
            EdifToken.TRUE_T,
        };

        /// <summary>
        /// Takes boolean. Borderpattern is once-only under both figuregroup and
        /// figuregroupoverride, like fillpattern.
        /// </summary>
        static readonly EdifToken[] Contexts_BorderPattern =
        {
            EdifToken.BOOLEAN_T,
        };

        /// <summary>
        /// '(boundingbox' takes rectangle. It is once-only in commentgraphics, contents, page,
        /// protectionframe and symbol.
        /// </summary>
        static readonly EdifToken[] Contexts_BoundingBox =
        {
            EdifToken.RECTANGLE,
        };

        /// <summary>
        /// Inside one '(cell', status and viewmap may each open once, while view, property and the
        /// rest repeat. Each cell has its own record, so the next cell may have its own status.
        /// </summary>
        static readonly EdifToken[] Contexts_Cell =
        {
            EdifToken.VIEW,
            EdifToken.CELLTYPE,
            EdifToken.RENAME,
            EdifToken.COMMENT,
            EdifToken.NAME,
            Once( EdifToken.STATUS ),
            Once( EdifToken.VIEWMAP ),
            EdifToken.USERDATA,
            EdifToken.PROPERTY,
        };

        /// <summary>
        /// '(cellref' takes libraryref and name; it is listed under design and viewref.
        /// </summary>
        static readonly EdifToken[] Contexts_CellRef =
        {
            EdifToken.LIBRARYREF,
            EdifToken.NAME,
        };

        /// <summary>
        /// Children of '(change', listed under entry and trigger.
        /// </summary>
        static readonly EdifToken[] Contexts_Change =
        {
            EdifToken.NAME,
            EdifToken.PORTREF,
            EdifToken.PORTLIST,
            EdifToken.BECOMES,
            EdifToken.TRANSITION,
        };

        /// <summary>
        /// Circle shares its two children, pt and property, with dot and rectangle.
        /// </summary>
        static readonly EdifToken[] Contexts_Circle =
        {
            EdifToken.PT,
            EdifToken.PROPERTY,
        };

        /// <summary>
        /// '(color' takes 'e' children. Color is once-only in figuregroup and figuregroupoverride.
        /// </summary>
        static readonly EdifToken[] Contexts_Color =
        {
            EdifToken.E,
        };

        /// <summary>
        /// Children of '(commentgraphics'. Boundingbox is the only once-only entry; annotate,
        /// figure and instance repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_CommentGraphics =
        {
            EdifToken.ANNOTATE,
            EdifToken.FIGURE,
            EdifToken.INSTANCE,
            Once( EdifToken.BOUNDINGBOX ),
            EdifToken.PROPERTY,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(compound' takes name. Compound is once-only in logicvalue.
        /// </summary>
        static readonly EdifToken[] Contexts_Compound =
        {
            EdifToken.NAME,
        };

        /// <summary>
        /// '(connectlocation' takes figure and is once-only in portimplementation.
        /// </summary>
        static readonly EdifToken[] Contexts_ConnectLocation =
        {
            EdifToken.FIGURE,
        };

        /// <summary>
        /// Body of a view, where contents itself is once-only. Within it only boundingbox is
        /// limited to one; nets, instances, pages and the rest repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_Contents =
        {
            EdifToken.NET,
            EdifToken.INSTANCE,
            EdifToken.OFFPAGECONNECTOR,
            EdifToken.FIGURE,
            EdifToken.SECTION,
            EdifToken.NETBUNDLE,
            EdifToken.PAGE,
            EdifToken.COMMENTGRAPHICS,
            EdifToken.PORTIMPLEMENTATION,
            EdifToken.TIMING,
            EdifToken.SIMULATE,
            EdifToken.WHEN,
            EdifToken.FOLLOW,
            EdifToken.LOGICPORT,
            Once( EdifToken.BOUNDINGBOX ),
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(criticality' takes integerdisplay. It is once-only in net and netbackannotate.
        /// </summary>
        static readonly EdifToken[] Contexts_Criticality =
        {
            EdifToken.INTEGERDISPLAY,
        };

        /// <summary>
        /// Currentmap and voltagemap take the same two children. Each is once-only in logicvalue.
        /// </summary>
        static readonly EdifToken[] Contexts_CurrentMap =
        {
            EdifToken.MNM,
            EdifToken.E,
        };

        /// <summary>
        /// '(curve' takes arc and pt; it is listed under openshape and shape.
        /// </summary>
        static readonly EdifToken[] Contexts_Curve =
        {
            EdifToken.ARC,
            EdifToken.PT,
        };

        /// <summary>
        /// '(cycle' takes duration and is listed under apply.
        /// </summary>
        static readonly EdifToken[] Contexts_Cycle =
        {
            EdifToken.DURATION,
        };

        /// <summary>
        /// '(dataorigin' takes version, as does program; both are children of written.
        /// </summary>
        static readonly EdifToken[] Contexts_DataOrigin =
        {
            EdifToken.VERSION,
        };

        /// <summary>
        /// This list and the next three each hold e and numberdisplay. Each of the four contexts is
        /// once-only in port, portinstance and portbackannotate.
        /// </summary>
        static readonly EdifToken[] Contexts_DcFanInLoad =
        {
            EdifToken.E,
            EdifToken.NUMBERDISPLAY,
        };

        /// <summary>
        /// Its own array with the same entries as Contexts_DcFanInLoad.
        /// </summary>
        static readonly EdifToken[] Contexts_DcFanOutLoad =
        {
            EdifToken.E,
            EdifToken.NUMBERDISPLAY,
        };

        static readonly EdifToken[] Contexts_DcMaxFanIn =
        {
            EdifToken.E,
            EdifToken.NUMBERDISPLAY,
        };

        static readonly EdifToken[] Contexts_DcMaxFanOut =
        {
            EdifToken.E,
            EdifToken.NUMBERDISPLAY,
        };

        /// <summary>
        /// '(delay' takes mnm and e. Delay appears under entry, follow, logicassign, maintain,
        /// netdelay, pathdelay, portdelay and tabledefault.
        /// </summary>
        static readonly EdifToken[] Contexts_Delay =
        {
            EdifToken.MNM,
            EdifToken.E,
        };

        /// <summary>
        /// '(delta' takes pt and is a child of transform.
        /// </summary>
        static readonly EdifToken[] Contexts_Delta =
        {
            EdifToken.PT,
        };

        /// <summary>
        /// Status has no Once here, unlike in cell, view, library, external and edif, so several
        /// '(status' blocks in one design are all accepted.
        /// </summary>
        static readonly EdifToken[] Contexts_Design =
        {
            EdifToken.CELLREF,
            EdifToken.RENAME,
            EdifToken.NAME,
            EdifToken.STATUS,
            EdifToken.COMMENT,
            EdifToken.PROPERTY,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(designator' takes stringdisplay. It is once-only in instance, interface, port,
        /// portinstance, instancebackannotate and portbackannotate.
        /// </summary>
        static readonly EdifToken[] Contexts_Designator =
        {
            EdifToken.STRINGDISPLAY,
        };

        /// <summary>
        /// Difference, intersection, union, inverse and includefiguregroup each accept these same
        /// six children; oversize adds cornertype. Each listing itself lets the operations nest.
        /// </summary>
        static readonly EdifToken[] Contexts_Difference =
        {
            EdifToken.FIGUREGROUPREF,
            EdifToken.INTERSECTION,
            EdifToken.UNION,
            EdifToken.DIFFERENCE_T,
            EdifToken.INVERSE,
            EdifToken.OVERSIZE,
        };

        /// <summary>
        /// Children of '(display', which opens under name, stringdisplay, pointdisplay and the
        /// other display contexts.
        /// </summary>
        static readonly EdifToken[] Contexts_Display =
        {
            EdifToken.NAME,
            EdifToken.FIGUREGROUPOVERRIDE,
            EdifToken.JUSTIFY,
            EdifToken.ORIENTATION,
            EdifToken.ORIGIN,
        };

        /// <summary>
        /// Dominates, strong, weak and resolves take name children; all but resolves are once-only
        /// in logicvalue.
        /// </summary>
        static readonly EdifToken[] Contexts_Dominates =
        {
            EdifToken.NAME,
        };

        /// <summary>
        /// Dot's own array, with the same pt and property entries as circle.
        /// </summary>
        static readonly EdifToken[] Contexts_Dot =
        {
            EdifToken.PT,
            EdifToken.PROPERTY,
        };

        /// <summary>
        /// '(duration' takes e. It is listed under cycle, steady and timeinterval.
        /// </summary>
        static readonly EdifToken[] Contexts_Duration =
        {
            EdifToken.E,
        };

        /// <summary>
        /// Enclosuredistance, figurearea, figureperimeter, figurewidth, overlapdistance,
        /// overhangdistance, notchspacing and both figure group spacing rules each have their own
        /// array with these twelve entries. Editing one leaves the others unchanged.
        /// </summary>
        static readonly EdifToken[] Contexts_EnclosureDistance =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.FIGUREGROUPOBJECT,
            EdifToken.LESSTHAN,
            EdifToken.GREATERTHAN,
            EdifToken.ATMOST,
            EdifToken.ATLEAST,
            EdifToken.EXACTLY,
            EdifToken.BETWEEN,
            EdifToken.SINGLEVALUESET,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(entry', a child of table. Tabledefault holds the same list without match,
        /// change and steady.
        /// </summary>
        static readonly EdifToken[] Contexts_Entry =
        {
            EdifToken.MATCH,
            EdifToken.CHANGE,
            EdifToken.STEADY,
            EdifToken.LOGICREF,
            EdifToken.PORTREF,
            EdifToken.NOCHANGE,
            EdifToken.TABLE,
            EdifToken.DELAY,
            EdifToken.LOADDELAY,
        };

        /// <summary>
        /// Children of '(event', listed under forbiddenevent, offsetevent, pathdelay and
        /// timeinterval.
        /// </summary>
        static readonly EdifToken[] Contexts_Event =
        {
            EdifToken.PORTREF,
            EdifToken.PORTLIST,
            EdifToken.PORTGROUP,
            EdifToken.NETREF,
            EdifToken.NETGROUP,
            EdifToken.TRANSITION,
            EdifToken.BECOMES,
        };

        /// <summary>
        /// Exactly takes e, like the other bounds.
        /// </summary>
        static readonly EdifToken[] Contexts_Exactly =
        {
            EdifToken.E,
        };

        /// <summary>
        /// Same set of children as Contexts_Library in a different order, including the once-only
        /// status.
        /// </summary>
        static readonly EdifToken[] Contexts_External =
        {
            EdifToken.CELL,
            EdifToken.EDIFLEVEL,
            EdifToken.TECHNOLOGY_T,
            EdifToken.NAME,
            EdifToken.RENAME,
            Once( EdifToken.STATUS ),
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(fabricate' takes name and rename, and is listed under technology.
        /// </summary>
        static readonly EdifToken[] Contexts_Fabricate =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
        };

        /// <summary>
        /// Children of '(figure'. The shapes circle, dot, openshape, path, polygon, rectangle and
        /// shape may repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_Figure =
        {
            EdifToken.NAME,
            EdifToken.FIGUREGROUPOVERRIDE,
            EdifToken.CIRCLE,
            EdifToken.DOT,
            EdifToken.OPENSHAPE,
            EdifToken.PATH,
            EdifToken.POLYGON,
            EdifToken.RECTANGLE,
            EdifToken.SHAPE,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// One of the twelve-entry design-rule lists described at Contexts_EnclosureDistance.
        /// </summary>
        static readonly EdifToken[] Contexts_FigureArea =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.FIGUREGROUPOBJECT,
            EdifToken.LESSTHAN,
            EdifToken.GREATERTHAN,
            EdifToken.ATMOST,
            EdifToken.ATLEAST,
            EdifToken.EXACTLY,
            EdifToken.BETWEEN,
            EdifToken.SINGLEVALUESET,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// In a figure group, each attribute entry from cornertype to visible is once-only. Name,
        /// rename, includefiguregroup, comment, property and userdata repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_FigureGroup =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            Once( EdifToken.CORNERTYPE ),
            Once( EdifToken.ENDTYPE ),
            Once( EdifToken.PATHWIDTH ),
            Once( EdifToken.BORDERWIDTH ),
            Once( EdifToken.COLOR ),
            Once( EdifToken.FILLPATTERN ),
            Once( EdifToken.BORDERPATTERN ),
            Once( EdifToken.TEXTHEIGHT ),
            Once( EdifToken.VISIBLE ),
            EdifToken.INCLUDEFIGUREGROUP,
            EdifToken.COMMENT,
            EdifToken.PROPERTY,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Lists figuregroupobject itself, so objects nest to any depth. It appears in the
        /// design-rule contexts.
        /// </summary>
        static readonly EdifToken[] Contexts_FigureGroupObject =
        {
            EdifToken.NAME,
            EdifToken.FIGUREGROUPOBJECT,
            EdifToken.INTERSECTION,
            EdifToken.UNION,
            EdifToken.DIFFERENCE_T,
            EdifToken.INVERSE,
            EdifToken.OVERSIZE,
        };

        /// <summary>
        /// Compared with Contexts_FigureGroup, visible may repeat here and there is no rename or
        /// includefiguregroup entry.
        /// </summary>
        static readonly EdifToken[] Contexts_FigureGroupOverride =
        {
            EdifToken.NAME,
            Once( EdifToken.CORNERTYPE ),
            Once( EdifToken.ENDTYPE ),
            Once( EdifToken.PATHWIDTH ),
            Once( EdifToken.BORDERWIDTH ),
            Once( EdifToken.COLOR ),
            Once( EdifToken.FILLPATTERN ),
            Once( EdifToken.TEXTHEIGHT ),
            Once( EdifToken.BORDERPATTERN ),
            EdifToken.VISIBLE,
            EdifToken.COMMENT,
            EdifToken.PROPERTY,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(figuregroupref' takes name and libraryref, the same pair as logicref.
        /// </summary>
        static readonly EdifToken[] Contexts_FigureGroupRef =
        {
            EdifToken.NAME,
            EdifToken.LIBRARYREF,
        };

        /// <summary>
        /// Another twelve-entry design-rule list.
        /// </summary>
        static readonly EdifToken[] Contexts_FigurePerimeter =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.FIGUREGROUPOBJECT,
            EdifToken.LESSTHAN,
            EdifToken.GREATERTHAN,
            EdifToken.ATMOST,
            EdifToken.ATLEAST,
            EdifToken.EXACTLY,
            EdifToken.BETWEEN,
            EdifToken.SINGLEVALUESET,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Another twelve-entry design-rule list.
        /// </summary>
        static readonly EdifToken[] Contexts_FigureWidth =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.FIGUREGROUPOBJECT,
            EdifToken.LESSTHAN,
            EdifToken.GREATERTHAN,
            EdifToken.ATMOST,
            EdifToken.ATLEAST,
            EdifToken.EXACTLY,
            EdifToken.BETWEEN,
            EdifToken.SINGLEVALUESET,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(fillpattern' takes boolean, and is once-only in figuregroup and figuregroupoverride.
        /// </summary>
        static readonly EdifToken[] Contexts_FillPattern =
        {
            EdifToken.BOOLEAN_T,
        };

        /// <summary>
        /// Children of '(follow', listed under after, contents and when.
        /// </summary>
        static readonly EdifToken[] Contexts_Follow =
        {
            EdifToken.NAME,
            EdifToken.PORTREF,
            EdifToken.TABLE,
            EdifToken.DELAY,
            EdifToken.LOADDELAY,
        };

        /// <summary>
        /// '(forbiddenevent' takes timeinterval and event, and is listed under timing.
        /// </summary>
        static readonly EdifToken[] Contexts_ForbiddenEvent =
        {
            EdifToken.TIMEINTERVAL,
            EdifToken.EVENT,
        };

        /// <summary>
        /// '(globalportref' takes name and is listed under joined.
        /// </summary>
        static readonly EdifToken[] Contexts_GlobalPortRef =
        {
            EdifToken.NAME,
        };

        /// <summary>
        /// Greaterthan takes e.
        /// </summary>
        static readonly EdifToken[] Contexts_GreaterThan =
        {
            EdifToken.E,
        };

        /// <summary>
        /// '(gridmap' takes e and is once-only in numberdefinition.
        /// </summary>
        static readonly EdifToken[] Contexts_GridMap =
        {
            EdifToken.E,
        };

        /// <summary>
        /// '(includefiguregroup', listed under figuregroup, takes the same set operations as union.
        /// </summary>
        static readonly EdifToken[] Contexts_IncludeFigureGroup =
        {
            EdifToken.FIGUREGROUPREF,
            EdifToken.INTERSECTION,
            EdifToken.UNION,
            EdifToken.DIFFERENCE_T,
            EdifToken.INVERSE,
            EdifToken.OVERSIZE,
        };

        /// <summary>
        /// Inside one '(instance', designator and transform may each open once; property,
        /// portinstance and the other entries repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_Instance =
        {
            EdifToken.PROPERTY,
            EdifToken.VIEWREF,
            EdifToken.PORTINSTANCE,
            Once( EdifToken.DESIGNATOR ),
            EdifToken.RENAME,
            EdifToken.NAME,
            EdifToken.ARRAY,
            EdifToken.VIEWLIST,
            Once( EdifToken.TRANSFORM ),
            EdifToken.PARAMETERASSIGN,
            EdifToken.TIMING,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(instancebackannotate', listed under viewmap; designator is once-only.
        /// </summary>
        static readonly EdifToken[] Contexts_InstanceBackAnnotate =
        {
            EdifToken.INSTANCEREF,
            Once( EdifToken.DESIGNATOR ),
            EdifToken.TIMING,
            EdifToken.PROPERTY,
            EdifToken.COMMENT,
        };

        /// <summary>
        /// '(instancegroup' collects instanceref entries and is listed under instancemap.
        /// </summary>
        static readonly EdifToken[] Contexts_InstanceGroup =
        {
            EdifToken.INSTANCEREF,
        };

        /// <summary>
        /// Children of '(instancemap', listed under viewmap.
        /// </summary>
        static readonly EdifToken[] Contexts_InstanceMap =
        {
            EdifToken.INSTANCEREF,
            EdifToken.INSTANCEGROUP,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Lists instanceref itself, allowing a chain of nested references, as portref and netref
        /// do with their own codes.
        /// </summary>
        static readonly EdifToken[] Contexts_InstanceRef =
        {
            EdifToken.NAME,
            EdifToken.MEMBER,
            EdifToken.INSTANCEREF,
            EdifToken.VIEWREF,
        };

        /// <summary>
        /// Lists integer itself, so integers nest; integerdisplay may appear alongside.
        /// </summary>
        static readonly EdifToken[] Contexts_Integer =
        {
            EdifToken.INTEGERDISPLAY,
            EdifToken.INTEGER,
        };

        /// <summary>
        /// '(integerdisplay' takes display and is listed under criticality and integer.
        /// </summary>
        static readonly EdifToken[] Contexts_IntegerDisplay =
        {
            EdifToken.DISPLAY,
        };

        /// <summary>
        /// Inside an interface, designator, symbol, protectionframe and arrayrelatedinfo are
        /// once-only. Ports, properties, timing and the join entries repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_Interface =
        {
            EdifToken.PORT,
            EdifToken.PROPERTY,
            Once( EdifToken.DESIGNATOR ),
            EdifToken.PORTBUNDLE,
            Once( EdifToken.SYMBOL ),
            Once( EdifToken.PROTECTIONFRAME ),
            Once( EdifToken.ARRAYRELATEDINFO ),
            EdifToken.PARAMETER,
            EdifToken.JOINED,
            EdifToken.MUSTJOIN,
            EdifToken.WEAKJOINED,
            EdifToken.PERMUTABLE,
            EdifToken.TIMING,
            EdifToken.SIMULATE,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Another twelve-entry design-rule list.
        /// </summary>
        static readonly EdifToken[] Contexts_InterFigureGroupSpacing =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.FIGUREGROUPOBJECT,
            EdifToken.LESSTHAN,
            EdifToken.GREATERTHAN,
            EdifToken.ATMOST,
            EdifToken.ATLEAST,
            EdifToken.EXACTLY,
            EdifToken.BETWEEN,
            EdifToken.SINGLEVALUESET,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Same six children as union, difference, inverse and includefiguregroup.
        /// </summary>
        static readonly EdifToken[] Contexts_Intersection =
        {
            EdifToken.FIGUREGROUPREF,
            EdifToken.INTERSECTION,
            EdifToken.UNION,
            EdifToken.DIFFERENCE_T,
            EdifToken.INVERSE,
            EdifToken.OVERSIZE,
        };

        /// <summary>
        /// Another twelve-entry design-rule list.
        /// </summary>
        static readonly EdifToken[] Contexts_IntraFigureGroupSpacing =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.FIGUREGROUPOBJECT,
            EdifToken.LESSTHAN,
            EdifToken.GREATERTHAN,
            EdifToken.ATMOST,
            EdifToken.ATLEAST,
            EdifToken.EXACTLY,
            EdifToken.BETWEEN,
            EdifToken.SINGLEVALUESET,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Same six set-operation children as intersection.
        /// </summary>
        static readonly EdifToken[] Contexts_Inverse =
        {
            EdifToken.FIGUREGROUPREF,
            EdifToken.INTERSECTION,
            EdifToken.UNION,
            EdifToken.DIFFERENCE_T,
            EdifToken.INVERSE,
            EdifToken.OVERSIZE,
        };

        /// <summary>
        /// '(joined' takes portref, portlist and globalportref. It is listed under interface,
        /// mustjoin, net and weakjoined.
        /// </summary>
        static readonly EdifToken[] Contexts_Joined =
        {
            EdifToken.PORTREF,
            EdifToken.PORTLIST,
            EdifToken.GLOBALPORTREF,
        };

        /// <summary>
        /// '(keyworddisplay' takes display and is listed under portimplementation, protectionframe
        /// and symbol.
        /// </summary>
        static readonly EdifToken[] Contexts_KeywordDisplay =
        {
            EdifToken.DISPLAY,
        };

        /// <summary>
        /// '(keywordmap' sits under edif. Its keywordlevel child has no child list of its own.
        /// </summary>
        static readonly EdifToken[] Contexts_KeywordMap =
        {
            EdifToken.KEYWORDLEVEL,
            EdifToken.COMMENT,
        };

        /// <summary>
        /// Lessthan takes e.
        /// </summary>
        static readonly EdifToken[] Contexts_LessThan =
        {
            EdifToken.E,
        };

        /// <summary>
        /// Children of '(library'; status is once-only per library.
        /// </summary>
        static readonly EdifToken[] Contexts_Library =
        {
            EdifToken.CELL,
            EdifToken.TECHNOLOGY_T,
            EdifToken.EDIFLEVEL,
            EdifToken.RENAME,
            EdifToken.NAME,
            Once( EdifToken.STATUS ),
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(libraryref' takes name and is listed under cellref, figuregroupref and logicref.
        /// </summary>
        static readonly EdifToken[] Contexts_LibraryRef =
        {
            EdifToken.NAME,
        };

        /// <summary>
        /// '(listofnets' takes net and is listed under netbundle.
        /// </summary>
        static readonly EdifToken[] Contexts_ListOfNets =
        {
            EdifToken.NET,
        };

        /// <summary>
        /// '(listofports' takes port and portbundle and is listed under portbundle, so bundles can
        /// nest through it.
        /// </summary>
        static readonly EdifToken[] Contexts_ListOfPorts =
        {
            EdifToken.PORT,
            EdifToken.PORTBUNDLE,
        };

        /// <summary>
        /// Same three children as acload; loaddelay appears under entry, follow, logicassign,
        /// maintain, portdelay and tabledefault.
        /// </summary>
        static readonly EdifToken[] Contexts_LoadDelay =
        {
            EdifToken.MNM,
            EdifToken.E,
            EdifToken.MINOMAXDISPLAY,
        };

        /// <summary>
        /// Children of '(logicassign', listed under after, contents and when.
        /// </summary>
        static readonly EdifToken[] Contexts_LogicAssign =
        {
            EdifToken.NAME,
            EdifToken.PORTREF,
            EdifToken.LOGICREF,
            EdifToken.TABLE,
            EdifToken.DELAY,
            EdifToken.LOADDELAY,
        };

        /// <summary>
        /// Logicinput and logicoutput take the same four children; both are listed under apply.
        /// </summary>
        static readonly EdifToken[] Contexts_LogicInput =
        {
            EdifToken.PORTLIST,
            EdifToken.PORTREF,
            EdifToken.NAME,
            EdifToken.LOGICWAVEFORM,
        };

        /// <summary>
        /// Children of '(logiclist'. Ignore has no child list of its own.
        /// </summary>
        static readonly EdifToken[] Contexts_LogicList =
        {
            EdifToken.NAME,
            EdifToken.LOGICONEOF,
            EdifToken.IGNORE_T,
        };

        /// <summary>
        /// '(logicmapinput' takes logicref and is once-only in logicvalue.
        /// </summary>
        static readonly EdifToken[] Contexts_LogicMapInput =
        {
            EdifToken.LOGICREF,
        };

        /// <summary>
        /// '(logicmapoutput' takes logicref and is once-only in logicvalue.
        /// </summary>
        static readonly EdifToken[] Contexts_LogicMapOutput =
        {
            EdifToken.LOGICREF,
        };

        /// <summary>
        /// Logiconeof and logiclist name each other, so the two can alternate to any depth.
        /// </summary>
        static readonly EdifToken[] Contexts_LogicOneOf =
        {
            EdifToken.NAME,
            EdifToken.LOGICLIST,
        };

        /// <summary>
        /// Same four children as logicinput.
        /// </summary>
        static readonly EdifToken[] Contexts_LogicOutput =
        {
            EdifToken.PORTLIST,
            EdifToken.PORTREF,
            EdifToken.NAME,
            EdifToken.LOGICWAVEFORM,
        };

        /// <summary>
        /// Children of '(logicport', listed under contents.
        /// </summary>
        static readonly EdifToken[] Contexts_LogicPort =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.PROPERTY,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(logicref' takes name and libraryref.
        /// </summary>
        static readonly EdifToken[] Contexts_LogicRef =
        {
            EdifToken.NAME,
            EdifToken.LIBRARYREF,
        };

        /// <summary>
        /// In one logicvalue, each entry from voltagemap to isolated may open once; resolves,
        /// property, comment and userdata repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_LogicValue =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            Once( EdifToken.VOLTAGEMAP ),
            Once( EdifToken.CURRENTMAP ),
            Once( EdifToken.BOOLEANMAP ),
            Once( EdifToken.COMPOUND ),
            Once( EdifToken.WEAK ),
            Once( EdifToken.STRONG ),
            Once( EdifToken.DOMINATES ),
            Once( EdifToken.LOGICMAPOUTPUT ),
            Once( EdifToken.LOGICMAPINPUT ),
            Once( EdifToken.ISOLATED ),
            EdifToken.RESOLVES,
            EdifToken.PROPERTY,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(logicwaveform', listed under logicinput, logicoutput and wavevalue.
        /// </summary>
        static readonly EdifToken[] Contexts_LogicWaveform =
        {
            EdifToken.NAME,
            EdifToken.LOGICLIST,
            EdifToken.LOGICONEOF,
            EdifToken.IGNORE_T,
        };

        /// <summary>
        /// Children of '(maintain', listed under after and when.
        /// </summary>
        static readonly EdifToken[] Contexts_Maintain =
        {
            EdifToken.NAME,
            EdifToken.PORTREF,
            EdifToken.DELAY,
            EdifToken.LOADDELAY,
        };

        /// <summary>
        /// Children of '(match', listed under entry.
        /// </summary>
        static readonly EdifToken[] Contexts_Match =
        {
            EdifToken.NAME,
            EdifToken.PORTREF,
            EdifToken.PORTLIST,
            EdifToken.LOGICLIST,
            EdifToken.LOGICONEOF,
        };

        /// <summary>
        /// '(member' takes name.
        /// </summary>
        static readonly EdifToken[] Contexts_Member =
        {
            EdifToken.NAME,
        };

        /// <summary>
        /// Lists minomax itself, so values nest; it appears under parameter, parameterassign and
        /// property.
        /// </summary>
        static readonly EdifToken[] Contexts_MiNoMax =
        {
            EdifToken.MNM,
            EdifToken.E,
            EdifToken.MINOMAXDISPLAY,
            EdifToken.MINOMAX,
        };

        /// <summary>
        /// Children of '(minomaxdisplay'.
        /// </summary>
        static readonly EdifToken[] Contexts_MiNoMaxDisplay =
        {
            EdifToken.MNM,
            EdifToken.E,
            EdifToken.DISPLAY,
        };

        /// <summary>
        /// Children of '(mnm'. Undefined and unconstrained have no child lists of their own.
        /// </summary>
        static readonly EdifToken[] Contexts_Mnm =
        {
            EdifToken.E,
            EdifToken.UNDEFINED,
            EdifToken.UNCONSTRAINED,
        };

        /// <summary>
        /// '(multiplevalueset' takes rangevector and is listed under rectanglesize.
        /// </summary>
        static readonly EdifToken[] Contexts_MultipleValueSet =
        {
            EdifToken.RANGEVECTOR,
        };

        /// <summary>
        /// Children of '(mustjoin', listed under interface.
        /// </summary>
        static readonly EdifToken[] Contexts_MustJoin =
        {
            EdifToken.PORTREF,
            EdifToken.PORTLIST,
            EdifToken.WEAKJOINED,
            EdifToken.JOINED,
        };

        /// <summary>
        /// '(name' takes display. Name is listed in most contexts and is never once-only.
        /// </summary>
        static readonly EdifToken[] Contexts_Name =
        {
            EdifToken.DISPLAY,
        };

        /// <summary>
        /// Lists net itself, so nets nest; criticality is once-only per net.
        /// </summary>
        static readonly EdifToken[] Contexts_Net =
        {
            EdifToken.JOINED,
            EdifToken.RENAME,
            EdifToken.PROPERTY,
            EdifToken.NAME,
            Once( EdifToken.CRITICALITY ),
            EdifToken.NETDELAY,
            EdifToken.FIGURE,
            EdifToken.NET,
            EdifToken.INSTANCE,
            EdifToken.COMMENTGRAPHICS,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
            EdifToken.ARRAY,
        };

        /// <summary>
        /// Children of '(netbackannotate'; criticality is once-only.
        /// </summary>
        static readonly EdifToken[] Contexts_NetBackAnnotate =
        {
            EdifToken.NETREF,
            EdifToken.NETDELAY,
            Once( EdifToken.CRITICALITY ),
            EdifToken.PROPERTY,
            EdifToken.COMMENT,
        };

        /// <summary>
        /// Children of '(netbundle', listed under contents and page.
        /// </summary>
        static readonly EdifToken[] Contexts_NetBundle =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.ARRAY,
            EdifToken.LISTOFNETS,
            EdifToken.FIGURE,
            EdifToken.COMMENTGRAPHICS,
            EdifToken.PROPERTY,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(netdelay'. Portdelay holds the same list plus loaddelay.
        /// </summary>
        static readonly EdifToken[] Contexts_NetDelay =
        {
            EdifToken.DERIVATION,
            EdifToken.DELAY,
            EdifToken.TRANSITION,
            EdifToken.BECOMES,
        };

        /// <summary>
        /// Children of '(netgroup', listed under event and netmap.
        /// </summary>
        static readonly EdifToken[] Contexts_NetGroup =
        {
            EdifToken.NAME,
            EdifToken.MEMBER,
            EdifToken.NETREF,
        };

        /// <summary>
        /// Children of '(netmap', listed under viewmap.
        /// </summary>
        static readonly EdifToken[] Contexts_NetMap =
        {
            EdifToken.NETREF,
            EdifToken.NETGROUP,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Lists netref itself, and also instanceref and viewref.
        /// </summary>
        static readonly EdifToken[] Contexts_NetRef =
        {
            EdifToken.NAME,
            EdifToken.MEMBER,
            EdifToken.NETREF,
            EdifToken.INSTANCEREF,
            EdifToken.VIEWREF,
        };

        /// <summary>
        /// Nonpermutable and permutable name each other, so the two can alternate.
        /// </summary>
        static readonly EdifToken[] Contexts_NonPermutable =
        {
            EdifToken.PORTREF,
            EdifToken.PERMUTABLE,
        };

        /// <summary>
        /// Children of '(notallowed', listed under physicaldesignrule; it has no bound entries.
        /// </summary>
        static readonly EdifToken[] Contexts_NotAllowed =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.FIGUREGROUPOBJECT,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Another twelve-entry design-rule list.
        /// </summary>
        static readonly EdifToken[] Contexts_NotchSpacing =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.FIGUREGROUPOBJECT,
            EdifToken.LESSTHAN,
            EdifToken.GREATERTHAN,
            EdifToken.ATMOST,
            EdifToken.ATLEAST,
            EdifToken.EXACTLY,
            EdifToken.BETWEEN,
            EdifToken.SINGLEVALUESET,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Lists number itself, so numbers nest.
        /// </summary>
        static readonly EdifToken[] Contexts_Number =
        {
            EdifToken.E,
            EdifToken.NUMBERDISPLAY,
            EdifToken.NUMBER,
        };

        /// <summary>
        /// Children of '(numberdefinition'; gridmap is once-only, and scale may repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_NumberDefinition =
        {
            EdifToken.SCALE,
            Once( EdifToken.GRIDMAP ),
            EdifToken.COMMENT,
        };

        /// <summary>
        /// Children of '(numberdisplay'.
        /// </summary>
        static readonly EdifToken[] Contexts_NumberDisplay =
        {
            EdifToken.E,
            EdifToken.DISPLAY,
        };

        /// <summary>
        /// Children of '(offpageconnector'; unused is once-only.
        /// </summary>
        static readonly EdifToken[] Contexts_OffPageConnector =
        {
            EdifToken.ARRAY,
            EdifToken.RENAME,
            EdifToken.NAME,
            Once( EdifToken.UNUSED ),
            EdifToken.PROPERTY,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(offsetevent' takes event and e and is listed under timeinterval.
        /// </summary>
        static readonly EdifToken[] Contexts_OffsetEvent =
        {
            EdifToken.EVENT,
            EdifToken.E,
        };

        /// <summary>
        /// '(openshape' takes curve and property, the same as shape.
        /// </summary>
        static readonly EdifToken[] Contexts_OpenShape =
        {
            EdifToken.CURVE,
            EdifToken.PROPERTY,
        };

        /// <summary>
        /// '(origin' takes pt and is listed under display and transform.
        /// </summary>
        static readonly EdifToken[] Contexts_Origin =
        {
            EdifToken.PT,
        };

        /// <summary>
        /// Another twelve-entry design-rule list.
        /// </summary>
        static readonly EdifToken[] Contexts_OverhangDistance =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.FIGUREGROUPOBJECT,
            EdifToken.LESSTHAN,
            EdifToken.GREATERTHAN,
            EdifToken.ATMOST,
            EdifToken.ATLEAST,
            EdifToken.EXACTLY,
            EdifToken.BETWEEN,
            EdifToken.SINGLEVALUESET,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Another twelve-entry design-rule list.
        /// </summary>
        static readonly EdifToken[] Contexts_OverlapDistance =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.FIGUREGROUPOBJECT,
            EdifToken.LESSTHAN,
            EdifToken.GREATERTHAN,
            EdifToken.ATMOST,
            EdifToken.ATLEAST,
            EdifToken.EXACTLY,
            EdifToken.BETWEEN,
            EdifToken.SINGLEVALUESET,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Same set operations as union, plus cornertype, which receives its words from
        /// Tokens_CornerType.
        /// </summary>
        static readonly EdifToken[] Contexts_Oversize =
        {
            EdifToken.FIGUREGROUPREF,
            EdifToken.INTERSECTION,
            EdifToken.UNION,
            EdifToken.DIFFERENCE_T,
            EdifToken.INVERSE,
            EdifToken.OVERSIZE,
            EdifToken.CORNERTYPE,
        };

        /// <summary>
        /// Children of '(page'; pagesize and boundingbox are once-only per page.
        /// </summary>
        static readonly EdifToken[] Contexts_Page =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.ARRAY,
            EdifToken.INSTANCE,
            EdifToken.NET,
            EdifToken.NETBUNDLE,
            EdifToken.COMMENTGRAPHICS,
            EdifToken.PORTIMPLEMENTATION,
            Once( EdifToken.PAGESIZE ),
            Once( EdifToken.BOUNDINGBOX ),
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(pagesize' takes rectangle and is once-only in page and symbol.
        /// </summary>
        static readonly EdifToken[] Contexts_PageSize =
        {
            EdifToken.RECTANGLE,
        };

        /// <summary>
        /// Children of '(parameter', listed under interface. Parameterassign differs by having
        /// member in place of rename and array.
        /// </summary>
        static readonly EdifToken[] Contexts_Parameter =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.ARRAY,
            EdifToken.BOOLEAN_T,
            EdifToken.INTEGER,
            EdifToken.MINOMAX,
            EdifToken.NUMBER,
            EdifToken.POINT_T,
            EdifToken.STRING,
        };

        /// <summary>
        /// Children of '(parameterassign', listed under instance.
        /// </summary>
        static readonly EdifToken[] Contexts_ParameterAssign =
        {
            EdifToken.NAME,
            EdifToken.MEMBER,
            EdifToken.BOOLEAN_T,
            EdifToken.INTEGER,
            EdifToken.MINOMAX,
            EdifToken.NUMBER,
            EdifToken.POINT_T,
            EdifToken.STRING,
        };

        /// <summary>
        /// Children of '(parameterdisplay', listed under protectionframe and symbol.
        /// </summary>
        static readonly EdifToken[] Contexts_ParameterDisplay =
        {
            EdifToken.NAME,
            EdifToken.MEMBER,
            EdifToken.DISPLAY,
        };

        /// <summary>
        /// '(path' takes pointlist and property, the same as polygon.
        /// </summary>
        static readonly EdifToken[] Contexts_Path =
        {
            EdifToken.POINTLIST,
            EdifToken.PROPERTY,
        };

        /// <summary>
        /// '(pathdelay' takes delay and event and is listed under timing.
        /// </summary>
        static readonly EdifToken[] Contexts_PathDelay =
        {
            EdifToken.DELAY,
            EdifToken.EVENT,
        };

        /// <summary>
        /// Lists permutable itself, plus nonpermutable.
        /// </summary>
        static readonly EdifToken[] Contexts_Permutable =
        {
            EdifToken.PORTREF,
            EdifToken.PERMUTABLE,
            EdifToken.NONPERMUTABLE,
        };

        /// <summary>
        /// Children of '(physicaldesignrule', which is once-only in technology; the rule kinds
        /// repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_PhysicalDesignRule =
        {
            EdifToken.FIGUREWIDTH,
            EdifToken.FIGUREAREA,
            EdifToken.RECTANGLESIZE,
            EdifToken.FIGUREPERIMETER,
            EdifToken.OVERLAPDISTANCE,
            EdifToken.OVERHANGDISTANCE,
            EdifToken.ENCLOSUREDISTANCE,
            EdifToken.INTERFIGUREGROUPSPACING,
            EdifToken.NOTCHSPACING,
            EdifToken.INTRAFIGUREGROUPSPACING,
            EdifToken.NOTALLOWED,
            EdifToken.FIGUREGROUP,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(plug' takes socketset.
        /// </summary>
        static readonly EdifToken[] Contexts_Plug =
        {
            EdifToken.SOCKETSET,
        };

        /// <summary>
        /// Lists point itself, so points nest; it appears under parameter, parameterassign and
        /// property.
        /// </summary>
        static readonly EdifToken[] Contexts_Point =
        {
            EdifToken.PT,
            EdifToken.POINTDISPLAY,
            EdifToken.POINT_T,
        };

        /// <summary>
        /// Children of '(pointdisplay'.
        /// </summary>
        static readonly EdifToken[] Contexts_PointDisplay =
        {
            EdifToken.PT,
            EdifToken.DISPLAY,
        };

        /// <summary>
        /// '(pointlist' takes pt and is listed under path and polygon.
        /// </summary>
        static readonly EdifToken[] Contexts_PointList =
        {
            EdifToken.PT,
        };

        /// <summary>
        /// '(polygon' takes pointlist and property.
        /// </summary>
        static readonly EdifToken[] Contexts_Polygon =
        {
            EdifToken.POINTLIST,
            EdifToken.PROPERTY,
        };

        /// <summary>
        /// Inside one '(port', direction, designator, unused and the DC and AC load entries are
        /// once-only. Rename, property, array, name, portdelay, comment and userdata repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_Port =
        {
            Once( EdifToken.DIRECTION ),
            EdifToken.RENAME,
            EdifToken.PROPERTY,
            Once( EdifToken.DESIGNATOR ),
            EdifToken.ARRAY,
            EdifToken.NAME,
            Once( EdifToken.UNUSED ),
            EdifToken.PORTDELAY,
            Once( EdifToken.DCFANINLOAD ),
            Once( EdifToken.DCFANOUTLOAD ),
            Once( EdifToken.DCMAXFANIN ),
            Once( EdifToken.DCMAXFANOUT ),
            Once( EdifToken.ACLOAD ),
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(portbackannotate', with the same once-only load entries as port.
        /// </summary>
        static readonly EdifToken[] Contexts_PortBackAnnotate =
        {
            EdifToken.PORTREF,
            Once( EdifToken.DESIGNATOR ),
            EdifToken.PORTDELAY,
            Once( EdifToken.DCFANINLOAD ),
            Once( EdifToken.DCFANOUTLOAD ),
            Once( EdifToken.DCMAXFANIN ),
            Once( EdifToken.DCMAXFANOUT ),
            Once( EdifToken.ACLOAD ),
            EdifToken.PROPERTY,
            EdifToken.COMMENT,
        };

        /// <summary>
        /// Children of '(portbundle', listed under interface and listofports.
        /// </summary>
        static readonly EdifToken[] Contexts_PortBundle =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.ARRAY,
            EdifToken.LISTOFPORTS,
            EdifToken.PROPERTY,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(portdelay', listed under port, portinstance and portbackannotate.
        /// </summary>
        static readonly EdifToken[] Contexts_PortDelay =
        {
            EdifToken.DERIVATION,
            EdifToken.DELAY,
            EdifToken.LOADDELAY,
            EdifToken.TRANSITION,
            EdifToken.BECOMES,
        };

        /// <summary>
        /// Children of '(portgroup', listed under event and portmap.
        /// </summary>
        static readonly EdifToken[] Contexts_PortGroup =
        {
            EdifToken.NAME,
            EdifToken.MEMBER,
            EdifToken.PORTREF,
        };

        /// <summary>
        /// Inside a portimplementation, connectlocation is once-only; figures, instances and the
        /// display entries repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_PortImplementation =
        {
            EdifToken.PORTREF,
            EdifToken.NAME,
            EdifToken.MEMBER,
            Once( EdifToken.CONNECTLOCATION ),
            EdifToken.FIGURE,
            EdifToken.INSTANCE,
            EdifToken.COMMENTGRAPHICS,
            EdifToken.PROPERTYDISPLAY,
            EdifToken.KEYWORDDISPLAY,
            EdifToken.PROPERTY,
            EdifToken.USERDATA,
            EdifToken.COMMENT,
        };

        /// <summary>
        /// Children of '(portinstance', listed under instance, with the same once-only load entries
        /// as port.
        /// </summary>
        static readonly EdifToken[] Contexts_PortInstance =
        {
            Once( EdifToken.DESIGNATOR ),
            EdifToken.PROPERTY,
            EdifToken.PORTREF,
            EdifToken.NAME,
            EdifToken.MEMBER,
            Once( EdifToken.UNUSED ),
            EdifToken.PORTDELAY,
            Once( EdifToken.DCFANINLOAD ),
            Once( EdifToken.DCFANOUTLOAD ),
            Once( EdifToken.DCMAXFANIN ),
            Once( EdifToken.DCMAXFANOUT ),
            Once( EdifToken.ACLOAD ),
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(portlist', listed under change, event, joined, logicinput, logicoutput,
        /// match, mustjoin, portlistalias, steady and weakjoined.
        /// </summary>
        static readonly EdifToken[] Contexts_PortList =
        {
            EdifToken.PORTREF,
            EdifToken.NAME,
            EdifToken.MEMBER,
        };

        /// <summary>
        /// Children of '(portlistalias', listed under simulate.
        /// </summary>
        static readonly EdifToken[] Contexts_PortListAlias =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.ARRAY,
            EdifToken.PORTLIST,
        };

        /// <summary>
        /// Children of '(portmap', listed under viewmap.
        /// </summary>
        static readonly EdifToken[] Contexts_PortMap =
        {
            EdifToken.PORTREF,
            EdifToken.PORTGROUP,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Lists portref itself, plus instanceref and viewref, for nested references.
        /// </summary>
        static readonly EdifToken[] Contexts_PortRef =
        {
            EdifToken.INSTANCEREF,
            EdifToken.MEMBER,
            EdifToken.NAME,
            EdifToken.PORTREF,
            EdifToken.VIEWREF,
        };

        /// <summary>
        /// '(program' takes version and is listed under written.
        /// </summary>
        static readonly EdifToken[] Contexts_Program =
        {
            EdifToken.VERSION,
        };

        /// <summary>
        /// A property may hold another property, so properties nest. Owner and unit are once-only
        /// per property, while value forms such as string, integer and number repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_Property =
        {
            EdifToken.STRING,
            EdifToken.RENAME,
            Once( EdifToken.OWNER ),
            EdifToken.NAME,
            EdifToken.BOOLEAN_T,
            EdifToken.INTEGER,
            EdifToken.MINOMAX,
            EdifToken.NUMBER,
            EdifToken.POINT_T,
            Once( EdifToken.UNIT ),
            EdifToken.PROPERTY,
            EdifToken.COMMENT,
        };

        /// <summary>
        /// Children of '(propertydisplay'.
        /// </summary>
        static readonly EdifToken[] Contexts_PropertyDisplay =
        {
            EdifToken.NAME,
            EdifToken.DISPLAY,
        };

        /// <summary>
        /// Children of '(protectionframe', which is once-only in interface; boundingbox is
        /// once-only within it.
        /// </summary>
        static readonly EdifToken[] Contexts_ProtectionFrame =
        {
            EdifToken.PORTIMPLEMENTATION,
            EdifToken.FIGURE,
            EdifToken.INSTANCE,
            EdifToken.COMMENTGRAPHICS,
            Once( EdifToken.BOUNDINGBOX ),
            EdifToken.PROPERTYDISPLAY,
            EdifToken.KEYWORDDISPLAY,
            EdifToken.PARAMETERDISPLAY,
            EdifToken.PROPERTY,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(rangevector'. Singlevalueset holds the same bounds without singlevalueset
        /// itself.
        /// </summary>
        static readonly EdifToken[] Contexts_RangeVector =
        {
            EdifToken.LESSTHAN,
            EdifToken.GREATERTHAN,
            EdifToken.ATMOST,
            EdifToken.ATLEAST,
            EdifToken.EXACTLY,
            EdifToken.BETWEEN,
            EdifToken.SINGLEVALUESET,
        };

        /// <summary>
        /// '(rectangle' takes pt and property; it is listed under boundingbox, figure and pagesize.
        /// </summary>
        static readonly EdifToken[] Contexts_Rectangle =
        {
            EdifToken.PT,
            EdifToken.PROPERTY,
        };

        /// <summary>
        /// Children of '(rectanglesize'; it takes rangevector and multiplevalueset rather than
        /// single bounds.
        /// </summary>
        static readonly EdifToken[] Contexts_RectangleSize =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.FIGUREGROUPOBJECT,
            EdifToken.RANGEVECTOR,
            EdifToken.MULTIPLEVALUESET,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(rename' takes name and stringdisplay.
        /// </summary>
        static readonly EdifToken[] Contexts_Rename =
        {
            EdifToken.NAME,
            EdifToken.STRINGDISPLAY,
        };

        /// <summary>
        /// '(resolves' takes name and may repeat inside logicvalue.
        /// </summary>
        static readonly EdifToken[] Contexts_Resolves =
        {
            EdifToken.NAME,
        };

        /// <summary>
        /// '(scale' takes unit and e and is listed under numberdefinition.
        /// </summary>
        static readonly EdifToken[] Contexts_Scale =
        {
            EdifToken.UNIT,
            EdifToken.E,
        };

        /// <summary>
        /// Lists section itself, so sections nest inside contents.
        /// </summary>
        static readonly EdifToken[] Contexts_Section =
        {
            EdifToken.SECTION,
            EdifToken.INSTANCE,
        };

        /// <summary>
        /// '(shape' takes curve and property.
        /// </summary>
        static readonly EdifToken[] Contexts_Shape =
        {
            EdifToken.CURVE,
            EdifToken.PROPERTY,
        };

        /// <summary>
        /// Children of '(simulate', listed under contents and interface.
        /// </summary>
        static readonly EdifToken[] Contexts_Simulate =
        {
            EdifToken.NAME,
            EdifToken.PORTLISTALIAS,
            EdifToken.WAVEVALUE,
            EdifToken.APPLY,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(simulationinfo', which is once-only in technology.
        /// </summary>
        static readonly EdifToken[] Contexts_SimulationInfo =
        {
            EdifToken.LOGICVALUE,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(singlevalueset'.
        /// </summary>
        static readonly EdifToken[] Contexts_SingleValueSet =
        {
            EdifToken.LESSTHAN,
            EdifToken.GREATERTHAN,
            EdifToken.ATMOST,
            EdifToken.ATLEAST,
            EdifToken.EXACTLY,
            EdifToken.BETWEEN,
        };

        /// <summary>
        /// '(site' takes viewref and transform and is listed under socketset.
        /// </summary>
        static readonly EdifToken[] Contexts_Site =
        {
            EdifToken.VIEWREF,
            EdifToken.TRANSFORM,
        };

        /// <summary>
        /// '(socket' takes symmetry.
        /// </summary>
        static readonly EdifToken[] Contexts_Socket =
        {
            EdifToken.SYMMETRY,
        };

        /// <summary>
        /// '(socketset' takes symmetry and site.
        /// </summary>
        static readonly EdifToken[] Contexts_SocketSet =
        {
            EdifToken.SYMMETRY,
            EdifToken.SITE,
        };

        /// <summary>
        /// Children of '(status'; written may repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_Status =
        {
            EdifToken.COMMENT,
            EdifToken.WRITTEN,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(steady', listed under entry and trigger.
        /// </summary>
        static readonly EdifToken[] Contexts_Steady =
        {
            EdifToken.NAME,
            EdifToken.MEMBER,
            EdifToken.PORTREF,
            EdifToken.PORTLIST,
            EdifToken.DURATION,
            EdifToken.TRANSITION,
            EdifToken.BECOMES,
        };

        /// <summary>
        /// Lists string itself, so '(string (string "a"))' is accepted. The quoted value is a STR
        /// token, not a context.
        /// </summary>
        static readonly EdifToken[] Contexts_String =
        {
            EdifToken.STRINGDISPLAY,
            EdifToken.STRING,
        };

        /// <summary>
        /// '(stringdisplay' takes display.
        /// </summary>
        static readonly EdifToken[] Contexts_StringDisplay =
        {
            EdifToken.DISPLAY,
        };

        /// <summary>
        /// '(strong' takes name.
        /// </summary>
        static readonly EdifToken[] Contexts_Strong =
        {
            EdifToken.NAME,
        };

        /// <summary>
        /// Inside a symbol, pagesize and boundingbox are once-only; figures, instances and the
        /// display entries repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_Symbol =
        {
            EdifToken.PORTIMPLEMENTATION,
            EdifToken.FIGURE,
            EdifToken.INSTANCE,
            EdifToken.COMMENTGRAPHICS,
            EdifToken.ANNOTATE,
            Once( EdifToken.PAGESIZE ),
            Once( EdifToken.BOUNDINGBOX ),
            EdifToken.PROPERTYDISPLAY,
            EdifToken.KEYWORDDISPLAY,
            EdifToken.PARAMETERDISPLAY,
            EdifToken.PROPERTY,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(symmetry' takes transform.
        /// </summary>
        static readonly EdifToken[] Contexts_Symmetry =
        {
            EdifToken.TRANSFORM,
        };

        /// <summary>
        /// '(table' takes entry and tabledefault; table appears under entry, follow, logicassign
        /// and tabledefault.
        /// </summary>
        static readonly EdifToken[] Contexts_Table =
        {
            EdifToken.ENTRY,
            EdifToken.TABLEDEFAULT,
        };

        /// <summary>
        /// Children of '(tabledefault'.
        /// </summary>
        static readonly EdifToken[] Contexts_TableDefault =
        {
            EdifToken.LOGICREF,
            EdifToken.PORTREF,
            EdifToken.NOCHANGE,
            EdifToken.TABLE,
            EdifToken.DELAY,
            EdifToken.LOADDELAY,
        };

        /// <summary>
        /// Simulationinfo and physicaldesignrule are once-only per technology. Numberdefinition,
        /// figuregroup and fabricate repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_Technology =
        {
            EdifToken.NUMBERDEFINITION,
            EdifToken.FIGUREGROUP,
            EdifToken.FABRICATE,
            Once( EdifToken.SIMULATIONINFO ),
            EdifToken.COMMENT,
            EdifToken.USERDATA,
            Once( EdifToken.PHYSICALDESIGNRULE ),
        };

        /// <summary>
        /// Children of '(timeinterval', listed under forbiddenevent.
        /// </summary>
        static readonly EdifToken[] Contexts_TimeInterval =
        {
            EdifToken.EVENT,
            EdifToken.OFFSETEVENT,
            EdifToken.DURATION,
        };

        /// <summary>
        /// Children of '(timing', listed under contents, instance, instancebackannotate and
        /// interface.
        /// </summary>
        static readonly EdifToken[] Contexts_Timing =
        {
            EdifToken.DERIVATION,
            EdifToken.PATHDELAY,
            EdifToken.FORBIDDENEVENT,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(transform'. Scalex and scaley have no child lists, and orientation
        /// receives only the words of Tokens_Orientation.
        /// </summary>
        static readonly EdifToken[] Contexts_Transform =
        {
            EdifToken.SCALEX,
            EdifToken.SCALEY,
            EdifToken.DELTA,
            EdifToken.ORIENTATION,
            EdifToken.ORIGIN,
        };

        /// <summary>
        /// Children of '(transition'.
        /// </summary>
        static readonly EdifToken[] Contexts_Transition =
        {
            EdifToken.NAME,
            EdifToken.LOGICLIST,
            EdifToken.LOGICONEOF,
        };

        /// <summary>
        /// Children of '(trigger', listed under when. Initial has no child list of its own.
        /// </summary>
        static readonly EdifToken[] Contexts_Trigger =
        {
            EdifToken.CHANGE,
            EdifToken.STEADY,
            EdifToken.INITIAL,
        };

        /// <summary>
        /// Same six set-operation children as intersection.
        /// </summary>
        static readonly EdifToken[] Contexts_Union =
        {
            EdifToken.FIGUREGROUPREF,
            EdifToken.INTERSECTION,
            EdifToken.UNION,
            EdifToken.DIFFERENCE_T,
            EdifToken.INVERSE,
            EdifToken.OVERSIZE,
        };

        /// <summary>
        /// Inside one view, contents and status are once-only. Interface, viewtype, property and
        /// the rest repeat.
        /// </summary>
        static readonly EdifToken[] Contexts_View =
        {
            EdifToken.INTERFACE,
            EdifToken.VIEWTYPE,
            Once( EdifToken.CONTENTS ),
            EdifToken.RENAME,
            EdifToken.NAME,
            Once( EdifToken.STATUS ),
            EdifToken.COMMENT,
            EdifToken.PROPERTY,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Lists viewlist itself, plus viewref.
        /// </summary>
        static readonly EdifToken[] Contexts_ViewList =
        {
            EdifToken.VIEWREF,
            EdifToken.VIEWLIST,
        };

        /// <summary>
        /// Children of '(viewmap', which is once-only inside a cell.
        /// </summary>
        static readonly EdifToken[] Contexts_ViewMap =
        {
            EdifToken.PORTMAP,
            EdifToken.PORTBACKANNOTATE,
            EdifToken.INSTANCEMAP,
            EdifToken.INSTANCEBACKANNOTATE,
            EdifToken.NETMAP,
            EdifToken.NETBACKANNOTATE,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// '(viewref' takes cellref and name.
        /// </summary>
        static readonly EdifToken[] Contexts_ViewRef =
        {
            EdifToken.CELLREF,
            EdifToken.NAME,
        };

        /// <summary>
        /// '(visible' takes true or false.
        /// </summary>
        static readonly EdifToken[] Contexts_Visible =
        {
            EdifToken.FALSE_T,
            EdifToken.TRUE_T,
        };

        /// <summary>
        /// '(voltagemap' takes mnm and e.
        /// </summary>
        static readonly EdifToken[] Contexts_VoltageMap =
        {
            EdifToken.MNM,
            EdifToken.E,
        };

        /// <summary>
        /// Children of '(wavevalue', listed under simulate.
        /// </summary>
        static readonly EdifToken[] Contexts_WaveValue =
        {
            EdifToken.NAME,
            EdifToken.RENAME,
            EdifToken.E,
            EdifToken.LOGICWAVEFORM,
        };

        /// <summary>
        /// '(weak' takes name.
        /// </summary>
        static readonly EdifToken[] Contexts_Weak =
        {
            EdifToken.NAME,
        };

        /// <summary>
        /// Children of '(weakjoined', listed under interface and mustjoin.
        /// </summary>
        static readonly EdifToken[] Contexts_WeakJoined =
        {
            EdifToken.PORTREF,
            EdifToken.PORTLIST,
            EdifToken.JOINED,
        };

        /// <summary>
        /// Children of '(when', listed under contents.
        /// </summary>
        static readonly EdifToken[] Contexts_When =
        {
            EdifToken.TRIGGER,
            EdifToken.AFTER,
            EdifToken.FOLLOW,
            EdifToken.MAINTAIN,
            EdifToken.LOGICASSIGN,
            EdifToken.COMMENT,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Children of '(written', listed under status. Timestamp and author have no child lists of
        /// their own.
        /// </summary>
        static readonly EdifToken[] Contexts_Written =
        {
            EdifToken.TIMESTAMP,
            EdifToken.PROGRAM,
            EdifToken.COMMENT,
            EdifToken.AUTHOR,
            EdifToken.DATAORIGIN,
            EdifToken.PROPERTY,
            EdifToken.USERDATA,
        };

        /// <summary>
        /// Links each child list to its parent context for BuildContextTree. Like ValidTokens, it
        /// must stay below the arrays it names. A context with no row here, such as comment,
        /// userdata, e or pt, never receives a child list from BuildContextTree.
        /// </summary>
        static readonly ContextChildren[] ValidContexts =
        {
            new ContextChildren( Contexts_NULL, EdifToken.EOF ),
            new ContextChildren( Contexts_Edif, EdifToken.EDIF ),
            new ContextChildren( Contexts_AcLoad, EdifToken.ACLOAD ),
            new ContextChildren( Contexts_After, EdifToken.AFTER ),
            new ContextChildren( Contexts_Annotate, EdifToken.ANNOTATE ),
            new ContextChildren( Contexts_Apply, EdifToken.APPLY ),
            new ContextChildren( Contexts_Arc, EdifToken.ARC ),
            new ContextChildren( Contexts_Array, EdifToken.ARRAY ),
            new ContextChildren( Contexts_ArrayMacro, EdifToken.ARRAYMACRO ),
            new ContextChildren( Contexts_ArrayRelatedInfo, EdifToken.ARRAYRELATEDINFO ),
            new ContextChildren( Contexts_ArraySite, EdifToken.ARRAYSITE ),
            new ContextChildren( Contexts_AtLeast, EdifToken.ATLEAST ),
            new ContextChildren( Contexts_AtMost, EdifToken.ATMOST ),
            new ContextChildren( Contexts_Becomes, EdifToken.BECOMES ),
            new ContextChildren( Contexts_Boolean, EdifToken.BOOLEAN_T ),
            new ContextChildren( Contexts_BooleanDisplay, EdifToken.BOOLEANDISPLAY ),
            new ContextChildren( Contexts_BooleanMap, EdifToken.BOOLEANMAP ),
            new ContextChildren( Contexts_BorderPattern, EdifToken.BORDERPATTERN ),
            new ContextChildren( Contexts_BoundingBox, EdifToken.BOUNDINGBOX ),
            new ContextChildren( Contexts_Cell, EdifToken.CELL ),
            new ContextChildren( Contexts_CellRef, EdifToken.CELLREF ),
            new ContextChildren( Contexts_Change, EdifToken.CHANGE ),
            new ContextChildren( Contexts_Circle, EdifToken.CIRCLE ),
            new ContextChildren( Contexts_Color, EdifToken.COLOR ),
            new ContextChildren( Contexts_CommentGraphics, EdifToken.COMMENTGRAPHICS ),
            new ContextChildren( Contexts_Compound, EdifToken.COMPOUND ),
            new ContextChildren( Contexts_ConnectLocation, EdifToken.CONNECTLOCATION ),
            new ContextChildren( Contexts_Contents, EdifToken.CONTENTS ),
            new ContextChildren( Contexts_Criticality, EdifToken.CRITICALITY ),
            new ContextChildren( Contexts_CurrentMap, EdifToken.CURRENTMAP ),
            new ContextChildren( Contexts_Curve, EdifToken.CURVE ),
            new ContextChildren( Contexts_Cycle, EdifToken.CYCLE ),
            new ContextChildren( Contexts_DataOrigin, EdifToken.DATAORIGIN ),
            new ContextChildren( Contexts_DcFanInLoad, EdifToken.DCFANINLOAD ),
            new ContextChildren( Contexts_DcFanOutLoad, EdifToken.DCFANOUTLOAD ),
            new ContextChildren( Contexts_DcMaxFanIn, EdifToken.DCMAXFANIN ),
            new ContextChildren( Contexts_DcMaxFanOut, EdifToken.DCMAXFANOUT ),
            new ContextChildren( Contexts_Delay, EdifToken.DELAY ),
            new ContextChildren( Contexts_Delta, EdifToken.DELTA ),
            new ContextChildren( Contexts_Design, EdifToken.DESIGN ),
            new ContextChildren( Contexts_Designator, EdifToken.DESIGNATOR ),
            new ContextChildren( Contexts_Difference, EdifToken.DIFFERENCE_T ),
            new ContextChildren( Contexts_Display, EdifToken.DISPLAY ),
            new ContextChildren( Contexts_Dominates, EdifToken.DOMINATES ),
            new ContextChildren( Contexts_Dot, EdifToken.DOT ),
            new ContextChildren( Contexts_Duration, EdifToken.DURATION ),
            new ContextChildren( Contexts_EnclosureDistance, EdifToken.ENCLOSUREDISTANCE ),
            new ContextChildren( Contexts_Entry, EdifToken.ENTRY ),
            new ContextChildren( Contexts_Event, EdifToken.EVENT ),
            new ContextChildren( Contexts_Exactly, EdifToken.EXACTLY ),
            new ContextChildren( Contexts_External, EdifToken.EXTERNAL ),
            new ContextChildren( Contexts_Fabricate, EdifToken.FABRICATE ),
            new ContextChildren( Contexts_Figure, EdifToken.FIGURE ),
            new ContextChildren( Contexts_FigureArea, EdifToken.FIGUREAREA ),
            new ContextChildren( Contexts_FigureGroup, EdifToken.FIGUREGROUP ),
            new ContextChildren( Contexts_FigureGroupObject, EdifToken.FIGUREGROUPOBJECT ),
            new ContextChildren( Contexts_FigureGroupOverride, EdifToken.FIGUREGROUPOVERRIDE ),
            new ContextChildren( Contexts_FigureGroupRef, EdifToken.FIGUREGROUPREF ),
            new ContextChildren( Contexts_FigurePerimeter, EdifToken.FIGUREPERIMETER ),
            new ContextChildren( Contexts_FigureWidth, EdifToken.FIGUREWIDTH ),
            new ContextChildren( Contexts_FillPattern, EdifToken.FILLPATTERN ),
            new ContextChildren( Contexts_Follow, EdifToken.FOLLOW ),
            new ContextChildren( Contexts_ForbiddenEvent, EdifToken.FORBIDDENEVENT ),
            new ContextChildren( Contexts_GlobalPortRef, EdifToken.GLOBALPORTREF ),
            new ContextChildren( Contexts_GreaterThan, EdifToken.GREATERTHAN ),
            new ContextChildren( Contexts_GridMap, EdifToken.GRIDMAP ),
            new ContextChildren( Contexts_IncludeFigureGroup, EdifToken.INCLUDEFIGUREGROUP ),
            new ContextChildren( Contexts_Instance, EdifToken.INSTANCE ),
            new ContextChildren( Contexts_InstanceBackAnnotate, EdifToken.INSTANCEBACKANNOTATE ),
            new ContextChildren( Contexts_InstanceGroup, EdifToken.INSTANCEGROUP ),
            new ContextChildren( Contexts_InstanceMap, EdifToken.INSTANCEMAP ),
            new ContextChildren( Contexts_InstanceRef, EdifToken.INSTANCEREF ),
            new ContextChildren( Contexts_Integer, EdifToken.INTEGER ),
            new ContextChildren( Contexts_IntegerDisplay, EdifToken.INTEGERDISPLAY ),
            new ContextChildren( Contexts_InterFigureGroupSpacing, EdifToken.INTERFIGUREGROUPSPACING ),
            new ContextChildren( Contexts_Interface, EdifToken.INTERFACE ),
            new ContextChildren( Contexts_Intersection, EdifToken.INTERSECTION ),
            new ContextChildren( Contexts_IntraFigureGroupSpacing, EdifToken.INTRAFIGUREGROUPSPACING ),
            new ContextChildren( Contexts_Inverse, EdifToken.INVERSE ),
            new ContextChildren( Contexts_Joined, EdifToken.JOINED ),
            new ContextChildren( Contexts_KeywordDisplay, EdifToken.KEYWORDDISPLAY ),
            new ContextChildren( Contexts_KeywordMap, EdifToken.KEYWORDMAP ),
            new ContextChildren( Contexts_LessThan, EdifToken.LESSTHAN ),
            new ContextChildren( Contexts_Library, EdifToken.LIBRARY ),
            new ContextChildren( Contexts_LibraryRef, EdifToken.LIBRARYREF ),
            new ContextChildren( Contexts_ListOfNets, EdifToken.LISTOFNETS ),
            new ContextChildren( Contexts_ListOfPorts, EdifToken.LISTOFPORTS ),
            new ContextChildren( Contexts_LoadDelay, EdifToken.LOADDELAY ),
            new ContextChildren( Contexts_LogicAssign, EdifToken.LOGICASSIGN ),
            new ContextChildren( Contexts_LogicInput, EdifToken.LOGICINPUT ),
            new ContextChildren( Contexts_LogicList, EdifToken.LOGICLIST ),
            new ContextChildren( Contexts_LogicMapInput, EdifToken.LOGICMAPINPUT ),
            new ContextChildren( Contexts_LogicMapOutput, EdifToken.LOGICMAPOUTPUT ),
            new ContextChildren( Contexts_LogicOneOf, EdifToken.LOGICONEOF ),
            new ContextChildren( Contexts_LogicOutput, EdifToken.LOGICOUTPUT ),
            new ContextChildren( Contexts_LogicPort, EdifToken.LOGICPORT ),
            new ContextChildren( Contexts_LogicRef, EdifToken.LOGICREF ),
            new ContextChildren( Contexts_LogicValue, EdifToken.LOGICVALUE ),
            new ContextChildren( Contexts_LogicWaveform, EdifToken.LOGICWAVEFORM ),
            new ContextChildren( Contexts_Maintain, EdifToken.MAINTAIN ),
            new ContextChildren( Contexts_Match, EdifToken.MATCH ),
            new ContextChildren( Contexts_Member, EdifToken.MEMBER ),
            new ContextChildren( Contexts_MiNoMax, EdifToken.MINOMAX ),
            new ContextChildren( Contexts_MiNoMaxDisplay, EdifToken.MINOMAXDISPLAY ),
            new ContextChildren( Contexts_Mnm, EdifToken.MNM ),
            new ContextChildren( Contexts_MultipleValueSet, EdifToken.MULTIPLEVALUESET ),
            new ContextChildren( Contexts_MustJoin, EdifToken.MUSTJOIN ),
            new ContextChildren( Contexts_Name, EdifToken.NAME ),
            new ContextChildren( Contexts_Net, EdifToken.NET ),
            new ContextChildren( Contexts_NetBackAnnotate, EdifToken.NETBACKANNOTATE ),
            new ContextChildren( Contexts_NetBundle, EdifToken.NETBUNDLE ),
            new ContextChildren( Contexts_NetDelay, EdifToken.NETDELAY ),
            new ContextChildren( Contexts_NetGroup, EdifToken.NETGROUP ),
            new ContextChildren( Contexts_NetMap, EdifToken.NETMAP ),
            new ContextChildren( Contexts_NetRef, EdifToken.NETREF ),
            new ContextChildren( Contexts_NonPermutable, EdifToken.NONPERMUTABLE ),
            new ContextChildren( Contexts_NotAllowed, EdifToken.NOTALLOWED ),
            new ContextChildren( Contexts_NotchSpacing, EdifToken.NOTCHSPACING ),
            new ContextChildren( Contexts_Number, EdifToken.NUMBER ),
            new ContextChildren( Contexts_NumberDefinition, EdifToken.NUMBERDEFINITION ),
            new ContextChildren( Contexts_NumberDisplay, EdifToken.NUMBERDISPLAY ),
            new ContextChildren( Contexts_OffPageConnector, EdifToken.OFFPAGECONNECTOR ),
            new ContextChildren( Contexts_OffsetEvent, EdifToken.OFFSETEVENT ),
            new ContextChildren( Contexts_OpenShape, EdifToken.OPENSHAPE ),
            new ContextChildren( Contexts_Origin, EdifToken.ORIGIN ),
            new ContextChildren( Contexts_OverhangDistance, EdifToken.OVERHANGDISTANCE ),
            new ContextChildren( Contexts_OverlapDistance, EdifToken.OVERLAPDISTANCE ),
            new ContextChildren( Contexts_Oversize, EdifToken.OVERSIZE ),
            new ContextChildren( Contexts_Page, EdifToken.PAGE ),
            new ContextChildren( Contexts_PageSize, EdifToken.PAGESIZE ),
            new ContextChildren( Contexts_Parameter, EdifToken.PARAMETER ),
            new ContextChildren( Contexts_ParameterAssign, EdifToken.PARAMETERASSIGN ),
            new ContextChildren( Contexts_ParameterDisplay, EdifToken.PARAMETERDISPLAY ),
            new ContextChildren( Contexts_Path, EdifToken.PATH ),
            new ContextChildren( Contexts_PathDelay, EdifToken.PATHDELAY ),
            new ContextChildren( Contexts_Permutable, EdifToken.PERMUTABLE ),
            new ContextChildren( Contexts_PhysicalDesignRule, EdifToken.PHYSICALDESIGNRULE ),
            new ContextChildren( Contexts_Plug, EdifToken.PLUG ),
            new ContextChildren( Contexts_Point, EdifToken.POINT_T ),
            new ContextChildren( Contexts_PointDisplay, EdifToken.POINTDISPLAY ),
            new ContextChildren( Contexts_PointList, EdifToken.POINTLIST ),
            new ContextChildren( Contexts_Polygon, EdifToken.POLYGON ),
            new ContextChildren( Contexts_Port, EdifToken.PORT ),
            new ContextChildren( Contexts_PortBackAnnotate, EdifToken.PORTBACKANNOTATE ),
            new ContextChildren( Contexts_PortBundle, EdifToken.PORTBUNDLE ),
            new ContextChildren( Contexts_PortDelay, EdifToken.PORTDELAY ),
            new ContextChildren( Contexts_PortGroup, EdifToken.PORTGROUP ),
            new ContextChildren( Contexts_PortImplementation, EdifToken.PORTIMPLEMENTATION ),
            new ContextChildren( Contexts_PortInstance, EdifToken.PORTINSTANCE ),
            new ContextChildren( Contexts_PortList, EdifToken.PORTLIST ),
            new ContextChildren( Contexts_PortListAlias, EdifToken.PORTLISTALIAS ),
            new ContextChildren( Contexts_PortMap, EdifToken.PORTMAP ),
            new ContextChildren( Contexts_PortRef, EdifToken.PORTREF ),
            new ContextChildren( Contexts_Program, EdifToken.PROGRAM ),
            new ContextChildren( Contexts_Property, EdifToken.PROPERTY ),
            new ContextChildren( Contexts_PropertyDisplay, EdifToken.PROPERTYDISPLAY ),
            new ContextChildren( Contexts_ProtectionFrame, EdifToken.PROTECTIONFRAME ),
            new ContextChildren( Contexts_RangeVector, EdifToken.RANGEVECTOR ),
            new ContextChildren( Contexts_Rectangle, EdifToken.RECTANGLE ),
            new ContextChildren( Contexts_RectangleSize, EdifToken.RECTANGLESIZE ),
            new ContextChildren( Contexts_Rename, EdifToken.RENAME ),
            new ContextChildren( Contexts_Resolves, EdifToken.RESOLVES ),
            new ContextChildren( Contexts_Scale, EdifToken.SCALE ),
            new ContextChildren( Contexts_Section, EdifToken.SECTION ),
            new ContextChildren( Contexts_Shape, EdifToken.SHAPE ),
            new ContextChildren( Contexts_Simulate, EdifToken.SIMULATE ),
            new ContextChildren( Contexts_SimulationInfo, EdifToken.SIMULATIONINFO ),
            new ContextChildren( Contexts_SingleValueSet, EdifToken.SINGLEVALUESET ),
            new ContextChildren( Contexts_Site, EdifToken.SITE ),
            new ContextChildren( Contexts_Socket, EdifToken.SOCKET ),
            new ContextChildren( Contexts_SocketSet, EdifToken.SOCKETSET ),
            new ContextChildren( Contexts_Status, EdifToken.STATUS ),
            new ContextChildren( Contexts_Steady, EdifToken.STEADY ),
            new ContextChildren( Contexts_String, EdifToken.STRING ),
            new ContextChildren( Contexts_StringDisplay, EdifToken.STRINGDISPLAY ),
            new ContextChildren( Contexts_Strong, EdifToken.STRONG ),
            new ContextChildren( Contexts_Symbol, EdifToken.SYMBOL ),
            new ContextChildren( Contexts_Symmetry, EdifToken.SYMMETRY ),
            new ContextChildren( Contexts_Table, EdifToken.TABLE ),
            new ContextChildren( Contexts_TableDefault, EdifToken.TABLEDEFAULT ),
            new ContextChildren( Contexts_Technology, EdifToken.TECHNOLOGY_T ),
            new ContextChildren( Contexts_TimeInterval, EdifToken.TIMEINTERVAL ),
            new ContextChildren( Contexts_Timing, EdifToken.TIMING ),
            new ContextChildren( Contexts_Transform, EdifToken.TRANSFORM ),
            new ContextChildren( Contexts_Transition, EdifToken.TRANSITION ),
            new ContextChildren( Contexts_Trigger, EdifToken.TRIGGER ),
            new ContextChildren( Contexts_Union, EdifToken.UNION ),
            new ContextChildren( Contexts_View, EdifToken.VIEW ),
            new ContextChildren( Contexts_ViewList, EdifToken.VIEWLIST ),
            new ContextChildren( Contexts_ViewMap, EdifToken.VIEWMAP ),
            new ContextChildren( Contexts_ViewRef, EdifToken.VIEWREF ),
            new ContextChildren( Contexts_Visible, EdifToken.VISIBLE ),
            new ContextChildren( Contexts_VoltageMap, EdifToken.VOLTAGEMAP ),
            new ContextChildren( Contexts_WaveValue, EdifToken.WAVEVALUE ),
            new ContextChildren( Contexts_Weak, EdifToken.WEAK ),
            new ContextChildren( Contexts_WeakJoined, EdifToken.WEAKJOINED ),
            new ContextChildren( Contexts_When, EdifToken.WHEN ),
            new ContextChildren( Contexts_Written, EdifToken.WRITTEN ),
        };

        #endregion

        /// <summary>
        /// Switch read by the Trace methods, created at type initialization under the name
        /// 'edifLexer'.
        /// </summary>
        static readonly BooleanSwitch m_debugSwitch = DiagnosticSwitches.Get( "edifLexer", "Generate trace output from EDIF lexer" );

        #region Ctor

        /// <summary>
        /// Runs after every static field initializer, so all tables exist by then. The two hash
        /// builders must run before the tree builders, which look up Context and Token objects by
        /// code. An exception here, such as a duplicate name in AddKeyword or a parent code with no
        /// ContextDef entry, surfaces as TypeInitializationException on first use of EdifLexer.
        /// </summary>
        static EdifLexer()
        {
            m_tokens = BuildTokenHash();
            m_contexts = BuildContextHash();

            BuildContextTree();
            BuildTokenTree();
        }

        /// <summary>
        /// Registers each token name in m_keywords and returns an array indexed by token code. It
        /// takes two passes: the first finds the highest code to size the array, and the second
        /// places each Token at its code.
        /// </summary>
        static Token[] BuildTokenHash()
        {
            int maxToken = 0;

            for( int i = 0; i < TokenDef.Length; i++ )
            {
                AddKeyword( TokenDef[ i ].Name );
                maxToken = Math.Max( maxToken, (int)TokenDef[ i ].Code );
            }

            // Sized one past the highest code: if that code were 120, the array would hold 121
            // slots, with the codes that have no TokenDef entry left null.
            var tokens = new Token[maxToken + 1];
            for( int i = 0; i < TokenDef.Length; i++ )
            {
                tokens[ (int)TokenDef[ i ].Code ] = TokenDef[ i ];
            }

            return tokens;
        }

        /// <summary>
        /// Same two-pass indexing for contexts, walking ContextDef from the end. If two entries
        /// shared a code, the one listed first would be written last and kept.
        /// </summary>
        static Context[] BuildContextHash()
        {
            int maxContext = 0;
            for( int i = ContextDef.Length - 1; i >= 0; i-- )
            {
                AddKeyword( ContextDef[ i ].Name );
                maxContext = Math.Max( maxContext, (int)ContextDef[ i ].Code );
            }

            var contexts = new Context[maxContext + 1];
            for( int i = ContextDef.Length - 1; i >= 0; i-- )
            {
                contexts[ (int)ContextDef[ i ].Code ] = ContextDef[ i ];
            }

            return contexts;
        }

        /// <summary>
        /// Stores the name as both key and value, so a case-insensitive lookup returns the stored
        /// spelling. A name already present makes Dictionary.Add throw.
        /// </summary>
        static void AddKeyword( string keyword )
        {
            m_keywords.Add( keyword, keyword );
        }

        /// <summary>
        /// For each ValidContexts row, looks up the parent Context by code and hands it its
        /// children as ContextCar entries. Every parent code must have a ContextDef entry, since a
        /// null slot makes the SetContexts call throw NullReferenceException.
        /// </summary>
        static void BuildContextTree()
        {
            for( int i = ValidContexts.Length - 1; i >= 0; i-- )
            {
                var parent = m_contexts[ (int)ValidContexts[ i ].Parent ];
                ContextCar[] determinateChildren = new ContextCar[ ValidContexts[ i ].Children.Length ];
                for( int j = 0; j < ValidContexts[ i ].Children.Length; j++ )
                {
                    // The sign carries the Once marking. Once(STATUS) in Contexts_Cell is
                    // negative, so Abs finds the STATUS context and the flag is true; a plain
                    // entry gives false.
                    determinateChildren[ j ] = new ContextCar( m_contexts[ (int)Abs( ValidContexts[ i ].Children[ j ] ) ], (int)ValidContexts[ i ].Children[ j ] < 0 );
                }

                parent.SetContexts( determinateChildren );
            }
        }

        /// <summary>
        /// For each ValidTokens row, resolves the token codes to Token objects and attaches them to
        /// that context with SetTokens.
        /// </summary>
        static void BuildTokenTree()
        {
            for( int i = ValidTokens.Length - 1; i >= 0; i-- )
            {
                var parent = m_contexts[ (int)ValidTokens[ i ].Context ];
                Token[] determinateChildren = new Token[ ValidTokens[ i ].Tokens.Length ];
                for( int j = 0; j < ValidTokens[ i ].Tokens.Length; j++ )
                {
                    // m_tokens holds only TokenDef codes, so every Tokens_ entry must appear in
                    // TokenDef or this lookup yields null or goes out of range.
                    determinateChildren[ j ] = m_tokens[ (int)ValidTokens[ i ].Tokens[ j ] ];
                }

                parent.SetTokens( determinateChildren );
            }
        }

        /// <summary>
        /// Undoes Once: a negative code is negated back to positive, and other codes pass through
        /// unchanged.
        /// </summary>
        static EdifToken Abs( EdifToken token )
        {
            return (int)token < 0
                ? (EdifToken)( -(int)token )
                : token;
        }

        #endregion

        /// <summary>
        /// States of NextTokenCore's scanner. Each call starts in Start and may return from any
        /// state.
        /// </summary>
        enum State
        {
            /// <summary>
            /// Between tokens; whitespace is skipped here.
            /// </summary>
            Start,
            /// <summary>
            /// After a digit, '-' or '+', reading further digits.
            /// </summary>
            Int,
            /// <summary>
            /// Reading a bare name of letters, digits and '_'.
            /// </summary>
            Ident,
            /// <summary>
            /// After '(', waiting for the first letter or '&amp;' of a keyword.
            /// </summary>
            Keyword,
            /// <summary>
            /// Inside double quotes, collecting into m_string.
            /// </summary>
            String,
            /// <summary>
            /// Reading the rest of a keyword name.
            /// </summary>
            Keyword2,
            /// <summary>
            /// After '%' inside a string, between character codes.
            /// </summary>
            AsciiChar,
            /// <summary>
            /// Reading the digits of one character code.
            /// </summary>
            AsciiChar2
        }
    }
}
