/*
 * Builds interactive command objects, either by direct construction or from saved JSON. The
 * constructor scans the executing assembly once and indexes every type assignable to ICmd by both
 * its type name and its Delphi-style name. CreateFromData reads the "Class" value from the JSON,
 * looks up the type, constructs it with only the view and restores its state. Helper is static, so
 * a value set through SetHelper on any instance is shared by all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using Newtonsoft.Json.Linq;
using SCHDocument;
using SCHInterfaces;
using RT_SchInteractive;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Interactive
    {
    public class InteractiveProcessFactory: IInteractiveProcessFactory
        {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Keys are compared ignoring case. Dictionary.Add throws on a repeated key, so each name
        /// and Delphi name must be unique across the assembly in that comparison.
        /// </summary>
        private readonly Dictionary<string, Type> cmdTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public static IInteractiveProcessHelper Helper
            {
            get;
            private set;
            }

        public InteractiveProcessFactory()
            {
            var baseType = typeof(ICmd);
            // The filter also matches ICmd itself and any abstract types, so these get entries
            // too.
            foreach (var type in System.Reflection.Assembly.GetExecutingAssembly().GetTypes().Where(p => baseType.IsAssignableFrom(p)))
                {
                string name = type.Name;
                string delphiName = CmdBase.GetDelphiTypeName(name);
                cmdTypes.Add(name, type);
                cmdTypes.Add(delphiName, type);
                }
            }

        public void SetHelper(IInteractiveProcessHelper argHelper)
            {
            Helper = argHelper;
            }

        public ICmd CreateGraphicallyEditWirePointCmd(ISCH_GraphicalViewInterface argSchView, IGraphicalObject argHandleToObject, int argIndex)
            {
            // Unlike the location command below, this is created without the SchLib document
            // check.
            return new GraphicallyEditWirePointCmd(argSchView, argHandleToObject, argIndex);
            }

        public ICmd CreateGraphicallyEditLocationNotifyViewsCmd(ISCH_GraphicalViewInterface argSchView, IGraphicalObject argHandleToObject)
            {
            if (!CanCreateInteractive(argSchView))
                return null;

            return new GraphicallyEditLocationNotifyViewsCmd(argSchView, argHandleToObject);
            }

        /// <summary>
        /// A missing document gives false. Only a document whose object id is eSchLib passes.
        /// </summary>
        private bool CanCreateInteractive(ISCH_GraphicalViewInterface schView)
            {
            var document = CmdBase.SchDocumentFromGraphicalInterface(schView);

            // Only SchLib allows dragging (and in the future resizing) polygons
            return document != null && document.GetState_ObjectId() == Rt_Schematic.TObjectId.eSchLib;
            }
        
        /// <summary>
        /// Returns null when "Class" is absent, empty or unknown. Any exception, such as malformed
        /// JSON or a type without a constructor taking only the view, is logged as a warning and
        /// also yields null.
        /// </summary>
        public ICmd CreateFromData(ISCH_GraphicalViewInterface argSchView, string argData)
            {
            try
                {
                JObject dataObject = JObject.Parse(argData);
                if (!dataObject.TryGetValue("Class", out var classObj))
                    return null;

                string typeString = classObj.ToObject<string>();
                if(string.IsNullOrEmpty(typeString) || !cmdTypes.TryGetValue(typeString, out var ctorType))
                    return null;

                // The type found must derive from CmdBase and have a constructor taking just the
                // view, like the second GraphicallyEditWirePointCmd constructor.
                CmdBase cmdHandler = (CmdBase)Activator.CreateInstance(ctorType, argSchView);
                cmdHandler.SetStateFromObject(dataObject);
                return cmdHandler;
                }
            catch (Exception e)
                {
                Logger.Warn("Problem with creation interactive command from string: {0}\n{1}", e.Message, argData);
                }

            return null;
            }
        }
    }
