/*
 * Three states for the position of a layer pair; Single comes first, so it is the enum's default
 * value.
 */
using System;

using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models;
using Melnotro.PCB.Common.DocumentViews.Infra;
using Melnotro.Dxp.Common.Models;


namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public enum LayerPairState
    {
        Single,
        Top,
        Bottom
    }
}
