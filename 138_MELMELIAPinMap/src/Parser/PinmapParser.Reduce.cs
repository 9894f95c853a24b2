using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.PinMap.Sequences;
using MELMELIA.Preamble;

#nullable enable

#pragma warning disable 1591  // XML comments are missing

namespace MELMELIA.PinMap.Parser
{
    partial class PinmapParser
    {
        [System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
        void yy_reduce(
          int yyruleno                 /* Number of the rule to be reduced */
        )
        {
        PinmapParser.MinorType yygotominor = new PinmapParser.MinorType();
        /********** Begin reduce actions **********/
          IPinmapParserHost YY_PinmapHost = PinmapHost;
        PinmapParser.PinmapStackEntry[] yymsp = stack;
        int yypParentIdx = this.idx;
        switch ( yyruleno )
        {
          case 0:
          {
              m_pinmap = yymsp[yypParentIdx].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 2:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy0.ConstantInt > (uint)(CompatVersion<PinmapCompatVersion>)m_currentCompatVersion )
              {
                  SyntaxError( 0, $"This file is not compatible with this version of MELMELIA." );
              }
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 3:
          {
              if ( yymsp[yypParentIdx - 2].minor.yy416 != null )
              {
                  if ( yymsp[yypParentIdx - 1].minor.yy247 != null )
                  {
                      yymsp[yypParentIdx - 2].minor.yy416.AddExternalPins( yymsp[yypParentIdx - 1].minor.yy247 );
                  }
                  yymsp[yypParentIdx - 2].minor.yy416.Sequences = yymsp[yypParentIdx].minor.yy282;
                  if ( yymsp[yypParentIdx].minor.yy282 != null )
                      yymsp[yypParentIdx].minor.yy282.PinMap = yymsp[yypParentIdx - 2].minor.yy416;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 2].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 4:
          {
              if ( yymsp[yypParentIdx - 2].minor.yy416 != null )
              {
                  if ( yymsp[yypParentIdx - 1].minor.yy247 != null )
                  {
                      yymsp[yypParentIdx - 2].minor.yy416.AddExternalPins( yymsp[yypParentIdx - 1].minor.yy247 );
                  }
                  yymsp[yypParentIdx - 2].minor.yy416.Sequences = yymsp[yypParentIdx].minor.yy282;
                  if ( yymsp[yypParentIdx].minor.yy282 != null )
                      yymsp[yypParentIdx].minor.yy282.PinMap = yymsp[yypParentIdx - 2].minor.yy416;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 2].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 5:
          {
              yygotominor.yy416 = yymsp[yypParentIdx - 2].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 6:
          {
              yygotominor.yy416 = yymsp[yypParentIdx - 2].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 7:
          {
              yygotominor.yy282 = null;
          }
            break;
          case 8:
          {
              yygotominor.yy282 = yymsp[yypParentIdx].minor.yy282;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 9:
          {
              yygotominor.yy282 = null;
          }
            break;
          case 10:
          {
              yygotominor.yy282 = yymsp[yypParentIdx].minor.yy282;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 11:
          {
              yygotominor.yy416 = PinmapFactory.Create( PinMappingType.MultiIce, isXJLink2: false, PowerFromUsb.Neither );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy416, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 12:
          {
              yygotominor.yy416 = PinmapFactory.Create( PinMappingType.ByteBlaster, isXJLink2: false, PowerFromUsb.Neither );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy416, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 13:
          {
              yygotominor.yy416 = PinmapFactory.Create( PinMappingType.OldXilinx, isXJLink2: false, PowerFromUsb.Neither );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy416, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 14:
          {
              yygotominor.yy416 = PinmapFactory.Create( PinMappingType.MELMELIA, isXJLink2: false, PowerFromUsb.Neither );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy416, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 15:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.TDI, "TDI" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 16:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.TDO, "TDO" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 17:
          {
              YY_PinmapHost.MapPin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.TMS );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 18:
          {
              YY_PinmapHost.MapPin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.TCK );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 19:
          {
              YY_PinmapHost.MapPinWithName( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.VCC, "HIGH" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 20:
          {
              YY_PinmapHost.MapPinWithName( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.GND, "LOW" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 21:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy416.PowerPin1FromUSB = yymsp[yypParentIdx].minor.yy293;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 22:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null && yymsp[yypParentIdx].minor.yy154 != null )
              {
                  if ( yymsp[yypParentIdx - 1].minor.yy416.PioPins.Contains( yymsp[yypParentIdx].minor.yy154 ) )
                  {
                      YY_PinmapHost.SyntaxError( $"PIO pin {yymsp[yypParentIdx].minor.yy154.Name} already defined." );
                  }
                  else if ( YY_PinmapHost.CheckForPinDuplication( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy154.Pin ) )
                  {
                      yymsp[yypParentIdx - 1].minor.yy416.AddPioPin( yymsp[yypParentIdx].minor.yy154 );
                  }
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 23:
          {
              yygotominor.yy416 = new PinMapping( false );
          }
            break;
          case 24:
          {
              yygotominor.yy416 = yymsp[yypParentIdx - 2].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 25:
          {
              yygotominor.yy293 = yymsp[yypParentIdx - 1].minor.yy293;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 26:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              if ( yymsp[yypParentIdx - 1].minor.yy264 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy264.TdiTmsDriver = TdiTmsDriver.Tms;
                  yymsp[yypParentIdx - 1].minor.yy264.TdiTckDriver = TdiTckDriver.Tck;
              }
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 27:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 28:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 29:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 30:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 31:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 32:
          {
              if ( XJEaseKeywords.IsKeyword( yymsp[yypParentIdx - 3].minor.yy0.String ) )
              {
                  YY_PinmapHost.SyntaxError( $"PIO pin name cannot be the same as an XJEase keyword" );
                  yygotominor.yy154 = null;
              }
              else
              {
                  yygotominor.yy154 = new PioPin( yymsp[yypParentIdx - 3].minor.yy0.String, yymsp[yypParentIdx - 1].minor.yy264 );
                  YY_PinmapHost.OnObjectCreated( yygotominor.yy154, yymsp[yypParentIdx - 1].minor.yyLineNo );
              }
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 33:
          {
              yygotominor.yy66 = new List<PinDescription>();
              yygotominor.yy66.Add( yymsp[yypParentIdx].minor.yy264 );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 34:
          {
              yymsp[yypParentIdx - 2].minor.yy66.Add( yymsp[yypParentIdx].minor.yy264 );
              yygotominor.yy66 = yymsp[yypParentIdx - 2].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 35:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy264 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy264.Strength = yymsp[yypParentIdx].minor.yy24;
              }
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 36:
          {
              if ( yymsp[yypParentIdx].minor.yy264 != null )
              {
                  yymsp[yypParentIdx].minor.yy264.Strength = DriveStrength.Low;
              }
              yygotominor.yy264 = yymsp[yypParentIdx].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 37:
          {
              yygotominor.yy24 = DriveStrength.High;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 38:
          {
              yygotominor.yy24 = DriveStrength.Low;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 39:
          {
              yygotominor.yy416 = PinmapFactory.Create( PinMappingType.MultiIce, isXJLink2: true, PowerFromUsb.Neither );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy416, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 40:
          {
              yygotominor.yy416 = PinmapFactory.Create( PinMappingType.ByteBlaster, isXJLink2: true, PowerFromUsb.Neither );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy416, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 41:
          {
              yygotominor.yy416 = PinmapFactory.Create( PinMappingType.OldXilinx, isXJLink2: true, PowerFromUsb.Neither );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy416, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 42:
          {
              yygotominor.yy416 = PinmapFactory.Create( PinMappingType.MELMELIA, isXJLink2: true, PowerFromUsb.Neither );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy416, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 43:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.TDI, "TDI" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 44:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.TDO, "TDO" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 45:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.TDI2, "TDI2" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 46:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.TDO2, "TDO2" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 47:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.TDI3, "TDI3" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 48:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.TDO3, "TDO3" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 49:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.TDI4, "TDI4" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 50:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.TDO4, "TDO4" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 51:
          {
              YY_PinmapHost.MapPin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.TMS );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 52:
          {
              YY_PinmapHost.MapPin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.TMSb );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 53:
          {
              YY_PinmapHost.MapPin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.TMSc );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 54:
          {
              YY_PinmapHost.MapPin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.TMSd );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 55:
          {
              YY_PinmapHost.MapPin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.TCK );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 56:
          {
              YY_PinmapHost.MapPin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.TCKb );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 57:
          {
              YY_PinmapHost.MapPin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.TCKc );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 58:
          {
              YY_PinmapHost.MapPin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.TCKd );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 59:
          {
              YY_PinmapHost.MapRtckPin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66 );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 60:
          {
              YY_PinmapHost.MapPinWithName( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.VCC, "HIGH" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 61:
          {
              YY_PinmapHost.MapPinWithName( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.GND, "LOW" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 62:
          {
              YY_PinmapHost.MapPinWithName( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.Input, "INPUT" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 63:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null && yymsp[yypParentIdx].minor.yy154 != null )
              {
                  if ( yymsp[yypParentIdx - 1].minor.yy416.PioPins.Contains( yymsp[yypParentIdx].minor.yy154 ) )
                  {
                      YY_PinmapHost.SyntaxError( $"PIO pin {yymsp[yypParentIdx].minor.yy154.Name} already defined." );
                  }
                  else if ( YY_PinmapHost.CheckForPinDuplication( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy154.Pin ) )
                  {
                      yymsp[yypParentIdx - 1].minor.yy416.AddPioPin( yymsp[yypParentIdx].minor.yy154 );
                  }
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 64:
          {
              YY_PinmapHost.MapPinWithName( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy66, PinUsage.SoftGround, "SOFT_GND" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 65:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416.FindPinUsage( PinUsage.VRef ).Any() )
              {
                  YY_PinmapHost.SyntaxError( $"Only one VREF pin allowed in a MAPPING." );
              }
              else if ( yymsp[yypParentIdx - 1].minor.yy416.FindPinUsage( PinUsage.VRef1 ).Any() )
              {
                  YY_PinmapHost.SyntaxError( $"Cannot have a VREF1 and a VREF pin defined in a MAPPING." );
              }
              else if ( yymsp[yypParentIdx - 1].minor.yy416.FindPinUsage( PinUsage.VRef2 ).Any() )
              {
                  YY_PinmapHost.SyntaxError( $"Cannot have a VREF2 and a VREF pin defined in a MAPPING." );
              }
              else if ( YY_PinmapHost.CheckForPinDuplication( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264 ) )
                  yymsp[yypParentIdx - 1].minor.yy416.AddPin( yymsp[yypParentIdx].minor.yy264, PinUsage.VRef );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 66:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416.FindPinUsage( PinUsage.VRef1 ).Any() )
              {
                  YY_PinmapHost.SyntaxError( $"Only one VREF1 pin allowed in a MAPPING." );
              }
              else if ( yymsp[yypParentIdx - 1].minor.yy416.FindPinUsage( PinUsage.VRef ).Any() )
              {
                  YY_PinmapHost.SyntaxError( $"Cannot have a VREF1 and a VREF pin defined in a MAPPING." );
              }
              else if ( YY_PinmapHost.CheckForPinDuplication( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264 ) )
                  yymsp[yypParentIdx - 1].minor.yy416.AddPin( yymsp[yypParentIdx].minor.yy264, PinUsage.VRef1 );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 67:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416.FindPinUsage( PinUsage.VRef2 ).Any() )
              {
                  YY_PinmapHost.SyntaxError( $"Only one VREF2 pin allowed in a MAPPING." );
              }
              else if ( yymsp[yypParentIdx - 1].minor.yy416.FindPinUsage( PinUsage.VRef ).Any() )
              {
                  YY_PinmapHost.SyntaxError( $"Cannot have a VREF2 and a VREF pin defined in a MAPPING." );
              }
              else if ( YY_PinmapHost.CheckForPinDuplication( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264 ) )
                  yymsp[yypParentIdx - 1].minor.yy416.AddPin( yymsp[yypParentIdx].minor.yy264, PinUsage.VRef2 );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 68:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.SIG_GEN, "SIG_GEN" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 69:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.RunButton, "RUN_BUTTON" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 70:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.LedRunning, "LED_RUNNING" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 71:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.LedPass, "LED_PASS" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 72:
          {
              YY_PinmapHost.MapUniquePin( yymsp[yypParentIdx - 1].minor.yy416, yymsp[yypParentIdx].minor.yy264, PinUsage.LedFail, "LED_FAIL" );
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 73:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy416.PowerPin1FromUSB = yymsp[yypParentIdx].minor.yy293;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 74:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy416.PowerPin11FromUSB = yymsp[yypParentIdx].minor.yy293;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 75:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy416.SwdClk = (int)yymsp[yypParentIdx].minor.yy31;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 76:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy416.SwdIo = (int)yymsp[yypParentIdx].minor.yy31;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 77:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy416.InitialSigGenFrequency = yymsp[yypParentIdx].minor.yy31;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 78:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy416.OutputVoltageBank1 = (int)yymsp[yypParentIdx].minor.yy31;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 79:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy416.OutputVoltageBank2 = (int)yymsp[yypParentIdx].minor.yy31;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 80:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy416.InputVoltageThresholdBank1 = (int)yymsp[yypParentIdx].minor.yy31;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 81:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy416.InputVoltageLogicBank1 = (int)yymsp[yypParentIdx].minor.yy31;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 82:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy416.InputVoltageThresholdBank2 = (int)yymsp[yypParentIdx].minor.yy31;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 83:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy416 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy416.InputVoltageLogicBank2 = (int)yymsp[yypParentIdx].minor.yy31;
              }
              yygotominor.yy416 = yymsp[yypParentIdx - 1].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 84:
          {
              yygotominor.yy416 = new PinMapping( true );
          }
            break;
          case 85:
          {
              yygotominor.yy416 = yymsp[yypParentIdx - 2].minor.yy416;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 86:
          {
              yygotominor.yy31 = yymsp[yypParentIdx - 1].minor.yy264.PinNum - 1; // -1 since internally the first pin is 0 but externally 1
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 87:
          {
              yygotominor.yy31 = yymsp[yypParentIdx - 1].minor.yy264.PinNum - 1; // -1 since internally the first pin is 0 but externally 1
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 88:
          {
              yygotominor.yy31 = yymsp[yypParentIdx - 1].minor.yy0.ConstantInt;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 89:
          {
              yygotominor.yy293 = yymsp[yypParentIdx - 1].minor.yy293;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 90:
          {
              yygotominor.yy293 = yymsp[yypParentIdx - 1].minor.yy293;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 91:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 92:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 93:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 94:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 95:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 96:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 97:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 98:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 99:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 100:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 101:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 102:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 103:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 104:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 105:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 106:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 107:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 108:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 109:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 110:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 111:
          {
              yygotominor.yy154 = new PioPin( yymsp[yypParentIdx - 3].minor.yy0.String, yymsp[yypParentIdx - 1].minor.yy264 );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy154, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 112:
          {
              yygotominor.yy66 = yymsp[yypParentIdx - 1].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 113:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 114:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 115:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 116:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 117:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 118:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 119:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 120:
          {
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 121:
          {
              yygotominor.yy31 = yymsp[yypParentIdx - 1].minor.yy31;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 122:
          {
              yygotominor.yy31 = yymsp[yypParentIdx - 1].minor.yy31;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 123:
          {
              yygotominor.yy31 = yymsp[yypParentIdx - 1].minor.yy31;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 124:
          {
              yygotominor.yy31 = yymsp[yypParentIdx - 1].minor.yy31;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 125:
          {
              yygotominor.yy31 = yymsp[yypParentIdx - 1].minor.yy31;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 126:
          {
              yygotominor.yy31 = yymsp[yypParentIdx - 1].minor.yy31;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 127:
          {
              yygotominor.yy66 = new List<PinDescription>();
              yygotominor.yy66.Add( yymsp[yypParentIdx].minor.yy264 );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 128:
          {
              yymsp[yypParentIdx - 2].minor.yy66.Add( yymsp[yypParentIdx].minor.yy264 );
              yygotominor.yy66 = yymsp[yypParentIdx - 2].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 129:
          {
              yygotominor.yy66 = new List<PinDescription>();
              yygotominor.yy66.Add( yymsp[yypParentIdx].minor.yy264 );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 130:
          {
              yymsp[yypParentIdx - 2].minor.yy66.Add( yymsp[yypParentIdx].minor.yy264 );
              yygotominor.yy66 = yymsp[yypParentIdx - 2].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 131:
          {
              yygotominor.yy66 = new List<PinDescription>();
              yygotominor.yy66.Add( yymsp[yypParentIdx].minor.yy264 );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 132:
          {
              yygotominor.yy66 = new List<PinDescription>();
              yygotominor.yy66.Add( yymsp[yypParentIdx].minor.yy264 );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 133:
          {
              yygotominor.yy66 = new List<PinDescription>();
              yygotominor.yy66.Add( yymsp[yypParentIdx].minor.yy264 );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 134:
          {
              yymsp[yypParentIdx - 2].minor.yy66.Add( yymsp[yypParentIdx].minor.yy264 );
              yygotominor.yy66 = yymsp[yypParentIdx - 2].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 135:
          {
              yymsp[yypParentIdx - 2].minor.yy66.Add( yymsp[yypParentIdx].minor.yy264 );
              yygotominor.yy66 = yymsp[yypParentIdx - 2].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 136:
          {
              yymsp[yypParentIdx - 2].minor.yy66.Add( yymsp[yypParentIdx].minor.yy264 );
              yygotominor.yy66 = yymsp[yypParentIdx - 2].minor.yy66;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 137:
          {
              if ( yymsp[yypParentIdx - 3].minor.yy264 != null )
              {
                  yymsp[yypParentIdx - 3].minor.yy264.InputVoltage = yymsp[yypParentIdx].minor.yy32;
                  yymsp[yypParentIdx - 3].minor.yy264.Strength = yymsp[yypParentIdx - 2].minor.yy24;
                  yymsp[yypParentIdx - 3].minor.yy264.Slew = yymsp[yypParentIdx - 1].minor.yy208;
              }
              yygotominor.yy264 = yymsp[yypParentIdx - 3].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 138:
          {
              if ( yymsp[yypParentIdx - 2].minor.yy264 != null )
              {
                  yymsp[yypParentIdx - 2].minor.yy264.InputVoltage = yymsp[yypParentIdx].minor.yy32;
                  yymsp[yypParentIdx - 2].minor.yy264.Strength = yymsp[yypParentIdx - 1].minor.yy24;
              }
              yygotominor.yy264 = yymsp[yypParentIdx - 2].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 139:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy264 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy264.InputVoltage = yymsp[yypParentIdx].minor.yy32;
              }
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 140:
          {
              if ( yymsp[yypParentIdx - 3].minor.yy264 != null )
              {
                  yymsp[yypParentIdx - 3].minor.yy264.Strength = yymsp[yypParentIdx - 2].minor.yy24;
                  yymsp[yypParentIdx - 3].minor.yy264.Slew = yymsp[yypParentIdx - 1].minor.yy208;
                  yymsp[yypParentIdx - 3].minor.yy264.InputVoltage = yymsp[yypParentIdx].minor.yy32;
              }
              yygotominor.yy264 = yymsp[yypParentIdx - 3].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 141:
          {
              if ( yymsp[yypParentIdx - 2].minor.yy264 != null )
              {
                  yymsp[yypParentIdx - 2].minor.yy264.Strength = yymsp[yypParentIdx - 1].minor.yy24;
                  yymsp[yypParentIdx - 2].minor.yy264.Slew = yymsp[yypParentIdx].minor.yy208;
              }
              yygotominor.yy264 = yymsp[yypParentIdx - 2].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 142:
          {
              if ( yymsp[yypParentIdx - 4].minor.yy264 != null )
              {
                  yymsp[yypParentIdx - 4].minor.yy264.Strength = yymsp[yypParentIdx - 3].minor.yy24;
                  yymsp[yypParentIdx - 4].minor.yy264.Slew = yymsp[yypParentIdx - 2].minor.yy208;
                  yymsp[yypParentIdx - 4].minor.yy264.TdiTmsDriver = yymsp[yypParentIdx - 1].minor.yy210;
                  yymsp[yypParentIdx - 4].minor.yy264.TdiTckDriver = yymsp[yypParentIdx].minor.yy350;
              }
              yygotominor.yy264 = yymsp[yypParentIdx - 4].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 4].minor.yyLineNo;
          }
            break;
          case 143:
          {
              if ( yymsp[yypParentIdx].minor.yy264 != null )
              {
                  yymsp[yypParentIdx].minor.yy264.TdiTmsDriver = TdiTmsDriver.Tms;
                  yymsp[yypParentIdx].minor.yy264.TdiTckDriver = TdiTckDriver.Tck;
              }
              yygotominor.yy264 = yymsp[yypParentIdx].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 144:
          {
              if ( yymsp[yypParentIdx - 1].minor.yy264 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy264.InputVoltage = yymsp[yypParentIdx].minor.yy32;
              }
              yygotominor.yy264 = yymsp[yypParentIdx - 1].minor.yy264;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 145:
          {
              decimal voltage = yymsp[yypParentIdx].minor.yy0.ConstantDecimal;
              if ( voltage < 1.1M || voltage > 3.5M || voltage % 0.1M != 0 )
              {
                  YY_PinmapHost.SyntaxError( $"Invalid output voltage: {voltage}" );
                  yygotominor.yy31 = 3300;
              }
              else
              {
                  yygotominor.yy31 = (uint) ( voltage * 1000 ); // Voltage is expressed as millivolts
              }
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 146:
          {
              uint millivolts = (uint) ( yymsp[yypParentIdx].minor.yy50 * 1000 ); // Voltage is expressed as millivolts
              if ( PinMapping.IsValidLogicLevel( (int)millivolts ) )
              {
                  yygotominor.yy31 = millivolts;
              }
              else
              {
                  YY_PinmapHost.SyntaxError( $"Invalid logic voltage: {yymsp[yypParentIdx].minor.yy50}" );
                  yygotominor.yy31 = 3300;
              }
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 147:
          {
              yygotominor.yy31 = (uint) ( yymsp[yypParentIdx].minor.yy50 * 1000 ); // Voltage is expressed as millivolts
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 148:
          {
              decimal voltage = yymsp[yypParentIdx].minor.yy0.ConstantDecimal;
              if ( voltage > 3.5M || voltage % 0.1M != 0 )
              {
                  YY_PinmapHost.SyntaxError( $"Invalid input voltage: {voltage}" );
                  yygotominor.yy50 = 3.3M;
              }
              else
              {
                  yygotominor.yy50 = voltage;
              }
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 149:
          {
              yygotominor.yy210 = TdiTmsDriver.Tms;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 150:
          {
              yygotominor.yy210 = TdiTmsDriver.Tmsb;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 151:
          {
              yygotominor.yy210 = TdiTmsDriver.Tmsc;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 152:
          {
              yygotominor.yy210 = TdiTmsDriver.Tmsd;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 153:
          {
              yygotominor.yy350 = TdiTckDriver.Tck;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 154:
          {
              yygotominor.yy350 = TdiTckDriver.Tckb;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 155:
          {
              yygotominor.yy350 = TdiTckDriver.Tckc;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 156:
          {
              yygotominor.yy350 = TdiTckDriver.Tckd;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 157:
          {
              yygotominor.yy24 = DriveStrength.Term50R;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 158:
          {
              yygotominor.yy24 = DriveStrength.Term56R;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 159:
          {
              yygotominor.yy24 = DriveStrength.Term58R;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 160:
          {
              yygotominor.yy24 = DriveStrength.Term68R;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 161:
          {
              yygotominor.yy24 = DriveStrength.Term75R;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 162:
          {
              yygotominor.yy24 = DriveStrength.Term82R;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 163:
          {
              yygotominor.yy24 = DriveStrength.Term100R;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 164:
          {
              yygotominor.yy24 = DriveStrength.Term135R;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 165:
          {
              yygotominor.yy24 = DriveStrength.Term150R;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 166:
          {
              yygotominor.yy24 = DriveStrength.Term160R;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 167:
          {
              yygotominor.yy24 = DriveStrength.Term180R;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 168:
          {
              yygotominor.yy24 = DriveStrength.Term200R;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 169:
          {
              yygotominor.yy24 = DriveStrength.Term300R;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 170:
          {
              yygotominor.yy24 = DriveStrength.TermNone;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 171:
          {
              yygotominor.yy208 = SlewRate.Fast;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 172:
          {
              yygotominor.yy208 = SlewRate.Medium;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 173:
          {
              yygotominor.yy208 = SlewRate.Slow;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 174:
          {
              yygotominor.yy32 = PinInputVoltage.I_3V3;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 175:
          {
              yygotominor.yy32 = PinInputVoltage.I_1V8;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 176:
          {
              yygotominor.yy32 = PinInputVoltage.I_1V5;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 177:
          {
              yygotominor.yy32 = PinInputVoltage.I_1V2;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 178:
          {
              yygotominor.yy32 = PinInputVoltage.Use_Bank_Input;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 179:
          {
              yygotominor.yy293 = true;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 180:
          {
              yygotominor.yy293 = false;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 181:
          {
              uint PinNum = yymsp[yypParentIdx].minor.yy0.ConstantInt;
              if ( PinNum < 1 || PinNum > 20 )
              {
                  YY_PinmapHost.SyntaxError( $"Invalid XJLink pin number: {PinNum}" );
                  yygotominor.yy264 = null;
              }
              else
              {
                  yygotominor.yy264 = new PinDescription( PinNum );
                  YY_PinmapHost.OnObjectCreated( yygotominor.yy264, yymsp[yypParentIdx].minor.yyLineNo );
              }
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 182:
          {
              yygotominor.yy247 = null;
          }
            break;
          case 183:
          {
              yygotominor.yy247 = yymsp[yypParentIdx - 2].minor.yy247;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 184:
          {
              yygotominor.yy247 = null;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 185:
          {
              yygotominor.yy247 = new List<ExternalHardwarePin>();
          }
            break;
          case 186:
          {
              yymsp[yypParentIdx - 2].minor.yy247.Add( yymsp[yypParentIdx - 1].minor.yy343 );
              yygotominor.yy247 = yymsp[yypParentIdx - 2].minor.yy247;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 187:
          {
              yygotominor.yy247 = yymsp[yypParentIdx - 2].minor.yy247;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 188:
          {
              if ( XJEaseKeywords.IsKeyword( yymsp[yypParentIdx - 2].minor.yy0.String ) )
              {
                  YY_PinmapHost.SyntaxError( $"External hardware pin name cannot be the same as an XJEase keyword" );
                  yygotominor.yy343 = null;
              }
              else
              {
                  yygotominor.yy343 = new ExternalHardwarePin( yymsp[yypParentIdx - 2].minor.yy0.String, yymsp[yypParentIdx].minor.yy385 );
                  YY_PinmapHost.OnObjectCreated( yygotominor.yy343, yymsp[yypParentIdx - 2].minor.yyLineNo );
              }
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 189:
          {
              yygotominor.yy385 = new PinDescriptor( yymsp[yypParentIdx - 4].minor.yy0.String, yymsp[yypParentIdx - 2].minor.yy0.String, yymsp[yypParentIdx].minor.yy176 );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 4].minor.yyLineNo;
          }
            break;
          case 190:
          {
              yygotominor.yy176 = yymsp[yypParentIdx].minor.yy0.String;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 191:
          {
              yygotominor.yy176 = yymsp[yypParentIdx].minor.yy0.String;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 192:
          {
              yygotominor.yy282 = new SequenceCollection();
              yygotominor.yy282.AddRange(yymsp[yypParentIdx - 3].minor.yy196);
              yygotominor.yy282.SetTrst( yymsp[yypParentIdx - 2].minor.yy176 );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 4].minor.yyLineNo;
          }
            break;
          case 193:
          {
              yygotominor.yy282 = null;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 194:
          {
              yygotominor.yy196 = new List<Sequence>();
          }
            break;
          case 195:
          {
              if ( yymsp[yypParentIdx].minor.yy360 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy196.Add( yymsp[yypParentIdx].minor.yy360 );
              }
              yygotominor.yy196 = yymsp[yypParentIdx - 1].minor.yy196;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 196:
          {
              yygotominor.yy360 = new Sequence( yymsp[yypParentIdx - 3].minor.yy176 );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy360, yymsp[yypParentIdx - 3].minor.yyLineNo );
              yygotominor.yy360.AppendSteps( yymsp[yypParentIdx - 2].minor.yy61, false );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 4].minor.yyLineNo;
          }
            break;
          case 197:
          {
              yygotominor.yy360 = null;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 198:
          {
              yygotominor.yy61 = new List<ISequenceStep>();
          }
            break;
          case 199:
          {
              yymsp[yypParentIdx - 1].minor.yy61.Add( yymsp[yypParentIdx].minor.yy173 );
              yygotominor.yy61 = yymsp[yypParentIdx - 1].minor.yy61;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 200:
          {
              yygotominor.yy173 = yymsp[yypParentIdx - 1].minor.yy108;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 201:
          {
              yygotominor.yy173 = new SequenceNamed( yymsp[yypParentIdx - 1].minor.yy176 );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy173, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 202:
          {
              yygotominor.yy173 = new SequenceTmsReset();
              YY_PinmapHost.OnObjectCreated( yygotominor.yy173, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 203:
          {
              yygotominor.yy173 = new SequenceXJEase( yymsp[yypParentIdx - 1].minor.yy0.String );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy173, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 204:
          {
              yygotominor.yy173 = new SequenceSleep( yymsp[yypParentIdx - 2].minor.yy0.ConstantInt );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy173, yymsp[yypParentIdx - 4].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 4].minor.yyLineNo;
          }
            break;
          case 205:
          {
              yygotominor.yy108 = new SequenceSet();
              YY_PinmapHost.OnObjectCreated( yygotominor.yy108, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yy108.AddSteps( yymsp[yypParentIdx].minor.yy211 );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 206:
          {
              yygotominor.yy211 = new List<SetStep>();
              yygotominor.yy211.Add( yymsp[yypParentIdx].minor.yy149 );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 207:
          {
              yymsp[yypParentIdx - 2].minor.yy211.Add( yymsp[yypParentIdx].minor.yy149 );
              yygotominor.yy211 = yymsp[yypParentIdx - 2].minor.yy211;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 208:
          {
              yymsp[yypParentIdx - 2].minor.yy149.Value = yymsp[yypParentIdx].minor.yy98;
              yygotominor.yy149 = yymsp[yypParentIdx - 2].minor.yy149;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 209:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( yymsp[yypParentIdx].minor.yy0.String ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 210:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TCK ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 211:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TMS ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 212:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TDI ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 213:
          {
              YY_PinmapHost.SyntaxError( $"Cannot drive TDO." );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 214:
          {
              yygotominor.yy282 = new SequenceCollection();
              yygotominor.yy282.AddRange(yymsp[yypParentIdx - 4].minor.yy196);
              yygotominor.yy282.SetTrst( yymsp[yypParentIdx - 3].minor.yy176 );
              yygotominor.yy282.SetSubchainResets( yymsp[yypParentIdx - 2].minor.yy81 );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 5].minor.yyLineNo;
          }
            break;
          case 215:
          {
              yygotominor.yy282 = null;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 216:
          {
              yygotominor.yy196 = new List<Sequence>();
          }
            break;
          case 217:
          {
              if ( yymsp[yypParentIdx].minor.yy360 != null )
              {
                  yymsp[yypParentIdx - 1].minor.yy196.Add( yymsp[yypParentIdx].minor.yy360 );
              }
              yygotominor.yy196 = yymsp[yypParentIdx - 1].minor.yy196;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 218:
          {
              yygotominor.yy360 = new Sequence( yymsp[yypParentIdx - 3].minor.yy176 );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy360, yymsp[yypParentIdx - 3].minor.yyLineNo );
              yygotominor.yy360.AppendSteps( yymsp[yypParentIdx - 2].minor.yy61, false );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 4].minor.yyLineNo;
          }
            break;
          case 219:
          {
              yygotominor.yy360 = null;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 220:
          {
              yygotominor.yy61 = new List<ISequenceStep>();
          }
            break;
          case 221:
          {
              yymsp[yypParentIdx - 1].minor.yy61.Add( yymsp[yypParentIdx].minor.yy173 );
              yygotominor.yy61 = yymsp[yypParentIdx - 1].minor.yy61;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 222:
          {
              yygotominor.yy173 = yymsp[yypParentIdx - 1].minor.yy108;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 223:
          {
              yygotominor.yy173 = new SequenceNamed( yymsp[yypParentIdx - 1].minor.yy176 );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy173, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 224:
          {
              yygotominor.yy173 = new SequenceTmsReset();
              YY_PinmapHost.OnObjectCreated( yygotominor.yy173, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 225:
          {
              yygotominor.yy173 = new SequenceXJEase( yymsp[yypParentIdx - 1].minor.yy0.String );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy173, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 226:
          {
              yygotominor.yy173 = new SequenceSleep( yymsp[yypParentIdx - 2].minor.yy0.ConstantInt );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy173, yymsp[yypParentIdx - 4].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 4].minor.yyLineNo;
          }
            break;
          case 227:
          {
              yygotominor.yy173 = new SequenceSelectSubchain( yymsp[yypParentIdx - 2].minor.yy0.String );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy173, yymsp[yypParentIdx - 2].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 4].minor.yyLineNo;
          }
            break;
          case 228:
          {
              yygotominor.yy173 = new SequenceValidateSubchain();
              YY_PinmapHost.OnObjectCreated( yygotominor.yy173, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 229:
          {
              yygotominor.yy173 = new SequenceSafeBitstream();
              YY_PinmapHost.OnObjectCreated( yygotominor.yy173, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 230:
          {
              yygotominor.yy108 = new SequenceSet();
              YY_PinmapHost.OnObjectCreated( yygotominor.yy108, yymsp[yypParentIdx - 1].minor.yyLineNo );
              yygotominor.yy108.AddSteps( yymsp[yypParentIdx].minor.yy211 );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 231:
          {
              yygotominor.yy211 = new List<SetStep>();
              yygotominor.yy211.Add( yymsp[yypParentIdx].minor.yy149 );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 232:
          {
              yymsp[yypParentIdx - 2].minor.yy211.Add( yymsp[yypParentIdx].minor.yy149 );
              yygotominor.yy211 = yymsp[yypParentIdx - 2].minor.yy211;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 233:
          {
              yymsp[yypParentIdx - 2].minor.yy149.Value = yymsp[yypParentIdx].minor.yy98;
              yygotominor.yy149 = yymsp[yypParentIdx - 2].minor.yy149;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 234:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( yymsp[yypParentIdx].minor.yy0.String ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 235:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TCK ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 236:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TCKb ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 237:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TCKc ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 238:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TCKd ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 239:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TMS ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 240:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TMSb ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 241:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TMSc ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 242:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TMSd ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 243:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TDI ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 244:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TDI2 ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 245:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TDI3 ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 246:
          {
              yygotominor.yy149 = new SetStep( new SetStepPin( PinUsage.TDI4 ) );
              YY_PinmapHost.OnObjectCreated( yygotominor.yy149, yymsp[yypParentIdx].minor.yyLineNo );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 247:
          {
              YY_PinmapHost.SyntaxError( $"Cannot drive TDO1." );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 248:
          {
              YY_PinmapHost.SyntaxError( $"Cannot drive TDO2." );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 249:
          {
              YY_PinmapHost.SyntaxError( $"Cannot drive TDO3." );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 250:
          {
              YY_PinmapHost.SyntaxError( $"Cannot drive TDO4." );
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 251:
          {
              yygotominor.yy176 = null;
          }
            break;
          case 252:
          {
              yygotominor.yy176 = yymsp[yypParentIdx - 1].minor.yy176;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 253:
          {
              yygotominor.yy81 = new Dictionary<string,string>();
          }
            break;
          case 254:
          {
              yygotominor.yy81 = yymsp[yypParentIdx - 2].minor.yy81;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 255:
          {
              yygotominor.yy81 = new Dictionary<string,string>();
          }
            break;
          case 256:
          {
              yygotominor.yy81 = yymsp[yypParentIdx - 1].minor.yy81;
              yymsp[yypParentIdx - 1].minor.yy81.Add( yymsp[yypParentIdx].minor.yy369.Key, yymsp[yypParentIdx].minor.yy369.Value );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 1].minor.yyLineNo;
          }
            break;
          case 257:
          {
              yygotominor.yy369 = new KeyValuePair<string, string>( yymsp[yypParentIdx - 3].minor.yy176, yymsp[yypParentIdx - 1].minor.yy176 );
              yygotominor.yyLineNo = yymsp[yypParentIdx - 3].minor.yyLineNo;
          }
            break;
          case 258:
          {
              yygotominor.yy176 = yymsp[yypParentIdx].minor.yy0.String;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 259:
          {
              yygotominor.yy176 = yymsp[yypParentIdx - 1].minor.yy0.String;
              yygotominor.yyLineNo = yymsp[yypParentIdx - 2].minor.yyLineNo;
          }
            break;
          case 260:
          {
              switch ( yymsp[yypParentIdx].minor.yy0.ConstantInt )
              {
              case 0:
                  yygotominor.yy98 = DriveValue.Low;
                  break;
              case 1:
                  yygotominor.yy98 = DriveValue.High;
                  break;
              default:
                  YY_PinmapHost.SyntaxError( $"Can only SET pins to 1, 0 or I - invalid value: {yymsp[yypParentIdx].minor.yy0.ConstantInt}" );
                  break;
              }
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
          case 261:
          {
              yygotominor.yy98 = DriveValue.Unknown;
              yygotominor.yyLineNo = yymsp[yypParentIdx].minor.yyLineNo;
          }
            break;
        };
        int yygoto = yyRuleInfo[yyruleno].lhs;
        int yysize = yyRuleInfo[yyruleno].nrhs;
        this.idx -= yysize;
        top = stack[this.idx];
        int yyact = yy_find_parser_action( yygoto );
        if ( yyact < StateCount )
        {
          yy_shift( yyact, yygoto, yygotominor );
        }
        else if ( yyact == PinmapParser.AcceptAction )
    {
          yy_accept();
        }
      /********** End reduce actions **********/
      }
    }
}
