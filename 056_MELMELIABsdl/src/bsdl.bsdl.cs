using MELMELIA.Common.ValtaTec;
using MELMELIA.NetClasses;
using MELMELIA.Bsdl;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;


#pragma warning disable 219, 162


        
        
        internal class BSDL_ParseParser {
            #region fields

	        public int idx;
	        public int errcnt;
	        public BSDL_ParseStackEntry top;
	        public BSDL_ParseStackEntry[] stack;

            #endregion
        }

        internal class BSDL_ParseStackEntry
        {
		    public int stateno;
		    public int major;
		    public BSDL_ParseMINORTYPE minor;

            /// <summary>
            /// A new entry starts in state 0 with symbol code 0, and its minor value is the struct
            /// default.
            /// </summary>
            public BSDL_ParseStackEntry()
            {
                stateno = 0;
                major = 0;
            }
        };

	    /// <summary>
	    /// Because this is a struct, assigning an entry's minor copies every field, including the
	    /// BsdlLexVal in yy0.
	    /// </summary>
	    internal struct BSDL_ParseMINORTYPE
        {
		    public BsdlLexVal yy0;
		    public List<RegisterInstrCapture> yy16;
		    public ScanPortSpec yy2;
		    public int yy46;
		    public PortMap yy54;
		    public List<Pattern> yy63;
		    public BsdlString yy79;
		    public PortRef yy81;
		    public List<PortSpec> yy83;
		    public PortGroupType yy84;
		    public Opcode yy99;
		    public List<String> yy142;
		    public JtagInstruction yy163;
		    public List<Opcode> yy165;
		    public List<PortGroup> yy171;
		    public RegisterAssociation yy209;
		    public CellTable yy211;
		    public PortCollection yy236;
		    public Pattern yy237;
		    public List<PortRef> yy255;
		    public bool yy299;
		    public NCPinType yy313;
		    public NCCellDisableResult yy317;
		    public Dot6PortList yy333;
		    public Dot6PortProperties yy334;
		    public Dot6PortItem yy340;
		    public RegisterInstrCapture yy341;
		    public RegisterDef yy345;
		    public PortGroup yy346;
		    public String yy376;
		    public DisableSpec yy378;
		    public List<RegisterAssociation> yy381;
		    public double yy392;
		    public PortMapPinList yy395;
		    public NCCellFunction yy396;
		    public List<int> yy412;
		    public CellEntry yy481;
		    public PortMapCollection yy500;
		    public Range? yy503;
		    public AttributeOrder yy511;
		    public List<JtagInstruction> yy513;
		    public int yy547;
		    /// <summary>
		    /// Keeps a source line number separately from the one inside yy0.
		    /// </summary>
		    public int yyLineNo;
	    };
#pragma warning restore 219, 162
