/*
 * Exposes a COM-visible factory whose single method hands each caller a new TemplateManager, so
 * COM clients obtain the manager only through ITemplateManagerFactory.
 */
using Melnotro.TemplateManager.Common;
using Melnotro.TemplateManager.DataProviders;
using Melnotro.TemplateManager.Views;
using static Basic.DotNetHelpers;
using System;
using System.IO;
using System.IO.Compression;
using DXP;
using Melnotro.TemplateManager.Common.Interfaces;
using Melnotro.TemplateManager.DataInfo;
using RT_Workspace;
using System.Resources;
using System.Runtime.InteropServices;
using Environment = System.Environment;
using Path = System.IO.Path;
using Melnotro.Dxp.Classes;
using RT_ClientServerInterface;
using RT_CommonInterfaces;
using RT_ComponentSearch;
using Image = System.Drawing.Image;



namespace Melnotro.TemplateManager
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Factory : ITemplateManagerFactory
    {
        /// <summary>
        /// The result is marshalled as an interface pointer, and every call builds a separate
        /// manager instance.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        public ITemplateManager CreateTemplateManager()
        {
            return new TemplateManager();
        }
    }
}
