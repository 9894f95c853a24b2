/*
 * Holds parser state for package text. It uses the same stack layout as the BSDL parser, but its
 * semantic fields hold capture descriptions, cell contexts, instructions and data sources.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using MELMELIA.Bsdl;
using MELMELIA.NetClasses;

    #pragma warning disable 219, 162
        

        internal class Package_ParseParser {
            #region fields

	        public int idx;
	        public int errcnt;
	        public Package_ParseStackEntry top;
            public Package_ParseStackEntry[] stack;

            #endregion
        }


        internal class Package_ParseStackEntry {
		    public int stateno;
		    public int major;
		    public Package_ParseMINORTYPE minor;


            public Package_ParseStackEntry()
            {
                stateno = 0;
                major = 0;
            }
	    };

	    /// <summary>
	    /// Holds one field per kind of semantic value a package symbol can carry.
	    /// </summary>
	    internal struct Package_ParseMINORTYPE {
		    public BsdlLexVal yy0;
		    public List<CaptureDesc> yy12;
		    public NCCellContext yy21;
		    public CaptureDesc yy24;
		    public NCCellInstr yy54;
		    public String yy64;
		    public NCCellDatasource yy117;
		    public int yy119;
		    public int yyLineNo;
	    };
       

    #pragma warning restore 219, 162
