using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;


namespace MELMELIA.ConnectionTest {
	public class LogicFaultAnalyser
	{
		private readonly ConnTestCommon m_core;
		private CTMode m_mode;
		internal int TotalIndependentLogicAnalysisTests { get; private set; }
		internal int TotalLinkedLogicAnalysisTests { get; private set; }

		public LogicFaultAnalyser(ConnTestCommon connTestObject)
		{
			m_core = connTestObject;
		}

		public void DetectLogicFaults(CTErrorList errors, CTMode mode)
		{
			if(mode != CTMode.Logic4 && mode != CTMode.Logic6)
				throw new ConnTestSetupException("unexpected connection test mode in DetectLogicFaults.");
			m_mode = mode;

			List<RTNetBase> netsToExamine = new List<RTNetBase>(m_core.AllActiveNets);	// all the circuit nets to consider for shorts.
			foreach(RTNetBase net in m_core.LogicNets){
				if(!netsToExamine.Contains(net)) netsToExamine.Add(net);
			}

			CTErrorList analysisErrors = new CTErrorList();

			int testCount;	//Number of tests to perform
			List<RTLogicBlock> blocksToExamine;
			if(m_mode == CTMode.Logic4){
				testCount = m_core.TotalIndependentLogicTests;
				blocksToExamine = m_core.IndependentBlocks;
			} else if(m_mode == CTMode.Logic6){
				testCount = m_core.TotalLinkedLogicTests;
				List<RTLogicBlock> linkedBlocksToExamine = new List<RTLogicBlock>();	//A list of all the linked logic blocks.
				foreach(List<RTLogicBlock> blockList in m_core.LinkedBlockGroups){
					linkedBlocksToExamine.AddRange(blockList);
				}
				blocksToExamine = linkedBlocksToExamine;
			} else
				throw new ConnTestSetupException("DetectLogicFaults: unexpected connection test mode");

			if(testCount == 0)
				return;	//No logic tests to perform. Don't need to do anything else to test for logic shorts.

			SetupLogicTestNetWriteValues(netsToExamine, testCount);

			//Work out the expected read values on non-void Active Digital Net, taking into account pin direction, enable and write state.
			foreach(RTNet net in netsToExamine){
				CTNetInfo netCT = net.ConnTest[m_mode];

				foreach(IActivePin pin in netCT.ActivePins){
					CTPinInfo pinCT = pin.ConnTest[m_mode];
					if(pin.IsInputReady || (pin.IsAcInputReady) || (pin.IsSelfMonitoringOutput && pin.IsOutputReady)){
						for(uint testNo = 0; testNo < testCount; testNo++){
							if(pinCT.Read[testNo] != CTValue.Void){
								ConnTestCommon.UpdateNetReadValuesFromPin(pinCT, netCT, testNo, pin.IsAcPin);

								//Update reads so that if a net has multiple pins connected we can see what reads it might make to the net.
								if(pinCT.Read[testNo] == CTValue.High){
									netCT.Stuck0 = false;
								} else
									netCT.Stuck1 = false;

								if(netCT.ReadAC[testNo] != CTValue.Void){
									bool readsV = true;
									if(netCT.ReadAC[testNo] != ((testNo / 2) % 2 > 0 ? CTValue.High : CTValue.Low))
										readsV = false;
									if(!netCT.Read[testNo].Equals(CTValue.Void) && !netCT.Read[testNo].Equals(netCT.ReadAC[testNo]) && !readsV)
										netCT.Error |= CTErrorType.InconsistentInput;
								}
							}
						}
					}
				}
			}

			//Work out node values for each block.
			for(uint i = 0; i < testCount; i++){
				foreach(RTLogicBlock block in blocksToExamine){
					foreach(RTLogicBlockNode node in block.Nodes){
						CTNetInfo nodeCT = node.RelevantNet.ConnTest[m_mode];
						if(nodeCT.Read[i] != CTValue.Void && nodeCT.Write[i] != CTValue.Void && nodeCT.Write[i] != nodeCT.Read[i]){
							//Error: There's a fault with this logic block
							if(!nodeCT.Error.HasFlag(CTErrorType.LogicErrors)){
								nodeCT.Error |= CTErrorType.LogicErrors;

								CTErrorInfo errorInfo = new CTErrorInfo();
								errorInfo.ErrorFoundMode = m_mode;
								errorInfo.ErrorType = CTErrorType.LogicErrors;
								errorInfo.Net = node.RelevantNet;
								analysisErrors.Add(errorInfo);
							}
							nodeCT.ErrorTests[(int)i] |= CTErrorType.LogicErrors;	//Mark this error in this test.
						}
					}
				}
			}

			//work out netsAffectingLogicBlocksNeedingTesting
			HashSet<RTNet> netsAffectingLogicBlocksNeedingTesting = new HashSet<RTNet>();
			foreach(RTLogicBlock block in blocksToExamine){
				foreach(RTLogicBlockNode node in block.Nodes){
					netsAffectingLogicBlocksNeedingTesting.Add(node.RelevantNet);
				}
			}

			//Convert to a list here so we're not enumerating the hash repeatedly.
			List<RTNet> affectingNetList = new List<RTNet>(netsAffectingLogicBlocksNeedingTesting);

			//Test for bridging within the blocks under test.
			bool[,] relevantNetsThatMightHaveBridgingBetweenEachOther = new bool[netsToExamine.Count, affectingNetList.Count];
			for(int i = 0; i < netsToExamine.Count; i++)
				for(int j = 0; j < affectingNetList.Count; j++)
					if(netsToExamine[i].IsReadable && netsToExamine[i] != affectingNetList[j])
						relevantNetsThatMightHaveBridgingBetweenEachOther[i, j] = true;
					else
						relevantNetsThatMightHaveBridgingBetweenEachOther[i, j] = false;

			for(int i = 0; i < netsToExamine.Count; i++){		//Could reverse i judt to save time, but this method is readable and suitably quick.
				RTNetBase iNetBase = (RTNetBase)netsToExamine[i];
				CTNetInfo iCtaCTInfo = iNetBase.ConnTest[m_mode];

				for(int j = 0; j < affectingNetList.Count; j++){
					if(affectingNetList[j] != iNetBase){
						CTValue writeValsFound = CTValue.Void;
						CTNetInfo jCtaCTInfo = affectingNetList[j].ConnTest[m_mode];
						bool drivenDifferently = false;
						bool drivenAtAll = false;

						for(uint testNo = 0; testNo < testCount; testNo++){
							CheckHowDriven(affectingNetList[j], iNetBase, m_mode, testNo, ref drivenDifferently, ref drivenAtAll);
							CTValue valueToCheck = iCtaCTInfo.Read[testNo];
							if(valueToCheck != CTValue.Void && valueToCheck != CTValue.EdgeCase){
								if(jCtaCTInfo.Read[testNo] != CTValue.Void){
									UpdateValsFound(ref writeValsFound, jCtaCTInfo, testNo);

									if(!(valueToCheck == jCtaCTInfo.Read[testNo] && !jCtaCTInfo.Stuck1 && !jCtaCTInfo.Stuck0)){
										relevantNetsThatMightHaveBridgingBetweenEachOther[i, j] = false;
										break;
									}
									//Same value read as the other net - still possible that bridge can still be tested.
								} else{
									if(jCtaCTInfo.LinkLogicDriven != null && jCtaCTInfo.LinkLogicDriven[testNo] != CTNetDrive.None){
										UpdateValsFound(ref writeValsFound, iCtaCTInfo, testNo);

										if((iCtaCTInfo.Read[testNo] == CTValue.Low && jCtaCTInfo.LinkLogicDriven[testNo] == CTNetDrive.High) ||
											(iCtaCTInfo.Read[testNo] == CTValue.High && jCtaCTInfo.LinkLogicDriven[testNo] == CTNetDrive.Low)){
											relevantNetsThatMightHaveBridgingBetweenEachOther[i, j] = false;
											break;
										}
									}
									if(jCtaCTInfo.Driven != null && jCtaCTInfo.Driven[testNo] != CTNetDrive.None){
										if((iCtaCTInfo.Read[testNo] == CTValue.Low && jCtaCTInfo.Driven[testNo] == CTNetDrive.High) ||
											(iCtaCTInfo.Read[testNo] == CTValue.High && jCtaCTInfo.Driven[testNo] == CTNetDrive.Low)){
											relevantNetsThatMightHaveBridgingBetweenEachOther[i, j] = false;
											break;
										}
									}
								}

								//Check logic blocks that the net maybe or is connected from, for the value you are trying to write being set from another input.
								//You will otherwise get the shorting net in common mode and you won't detect the short. (or be able to write the logic block). see #10621
								bool foundLogic = false;
								foreach(RTLogicBlock block in affectingNetList[j].LogicBlocks){
									foreach(RTLogicBlockNode node in block.Nodes){
										if(node.RelevantNet == iNetBase){
											//Don't' want to deal with complex configurable logic chips at the moment, where the driven net may
											//influence the outputs of the chip, but not as an output of the chip so won't output the net.
											relevantNetsThatMightHaveBridgingBetweenEachOther[i, j] = false;
											foundLogic = true;
											break;
										}
									}
									if(foundLogic)
										break;
								}
								if(!foundLogic)
									continue;
								break;
							}
							if(iCtaCTInfo.LinkLogicDriven != null && iCtaCTInfo.LinkLogicDriven[testNo] != CTNetDrive.None){
								UpdateValsFound(ref writeValsFound, jCtaCTInfo, testNo);

								if((jCtaCTInfo.Read[testNo] == CTValue.Low && iCtaCTInfo.LinkLogicDriven[testNo] == CTNetDrive.High) ||
									(jCtaCTInfo.Read[testNo] == CTValue.High && iCtaCTInfo.LinkLogicDriven[testNo] == CTNetDrive.Low)){
									relevantNetsThatMightHaveBridgingBetweenEachOther[i, j] = false;
									break;
								}
							}
							if(iCtaCTInfo.Driven != null && iCtaCTInfo.Driven[testNo] != CTNetDrive.None){
								if((jCtaCTInfo.Read[testNo] == CTValue.Low && iCtaCTInfo.Driven[testNo] == CTNetDrive.High) ||
									(jCtaCTInfo.Read[testNo] == CTValue.High && iCtaCTInfo.Driven[testNo] == CTNetDrive.Low)){
									relevantNetsThatMightHaveBridgingBetweenEachOther[i, j] = false;
									break;
								}
							}
						}
						if(writeValsFound != CTValue.EdgeCase){	//If this is edge case, changing vals on the network we know affect a logic net.
							relevantNetsThatMightHaveBridgingBetweenEachOther[i, j] = false;
						}
						if(drivenAtAll && !drivenDifferently){
							relevantNetsThatMightHaveBridgingBetweenEachOther[i, j] = false;
						}
					}
				}
			}

			//Now we've grouped networks driven to different tehnsm we can look to see a bridging relationship found.
			for(int i = 0; i < netsToExamine.Count; i++){
				RTNetBase net = netsToExamine[i];
				for(int j = 0; j < affectingNetList.Count; j++){
					if(relevantNetsThatMightHaveBridgingBetweenEachOther[i, j] && affectingNetList[j] != net){

						//Check whether end up shorting two pins that are supposed to be short and so can't return error.
						if(IsLogicShortPossibleToFind(net, affectingNetList[j], m_mode)){
							//Short Found
							CTNetInfo ctaInfo = affectingNetList[j].ConnTest[m_mode];
							ctaInfo.Error |= CTErrorType.LogicShort;

							CTErrorInfo error = new CTErrorInfo();
							error.ErrorFoundMode = m_mode;
							error.ErrorType = CTErrorType.LogicShort;
							error.Net = net;
							error.ShortNets = new List<RTNetBase>(new RTNetBase[] { affectingNetList[j], net });
							analysisErrors.Add(error);
						}
					}
				}
			}

			AnalyseLogicFaults(errors, analysisErrors);
		}

		/// <summary>
		/// Some potential errors may not be actual erros, analyse for errors
		/// </summary>
		private void AnalyseLogicFaults(
			CTErrorList errors,
			CTErrorList potentialErrors
			)
		{
			if(potentialErrors.Count == 0)
				return;	// No errors to test. Don't need to do analysis

			int tmpUpdateCount = 0;

			//First set all pins to disable, to have the effect - BARS has already set some pins to output, we need to turn those off.
			m_core.SetAllPinsDisableNoConstant();	//Don't want to disable constant nets because we've already analysed them.

			//Then set non BARS pins as constants.
			List<IActivePin> driversToUse = (m_mode == CTMode.Dot6) ? m_core.Dot6ConstNetDrivers : m_core.ConstNetDrivers;
			for(int pinNo = 0; pinNo < driversToUse.Count; pinNo++){
				IActivePin pin = driversToUse[pinNo];
				RTNet net = (RTNet)pin.Net;

				pin.SetOutput((uint)net.ConstantValue == 0 ? false : true);
				m_core.SetPinEnable(pin, true, m_mode);
			}

			//Also output all value on all the blocks.
			foreach(RTLogicBlock block in m_core.LogicBlocks){
				block.ClearTemporaryConstraints();
				block.PickDefaultState();
				m_core.SetBlockValuesOntoNets(block, false, m_mode);
			}

			int progress = 0;	// A progression of which error to analyse
			m_core.ProgressMessage("Checking analysis:  0%");
			if(potentialErrors.Count == 0) {
				OutputProgress(0, 0);
			}
			foreach(CTErrorInfo error in potentialErrors){
				OutputProgress(++progress, potentialErrors.Count);

				if(error.ErrorType.HasFlag(CTErrorType.LogicShort)){
					bool failed = false;

					RTNet shortNetTarget = (RTNet)error.ShortNets[0]; //Target of attempting to write to this net with bridge to other net.
					RTNet shortNetRelated = (RTNet)error.ShortNets[1]; //Related net - nor connected with logic. one to bridge to.
					if(m_core.NetsReturnedToNormalConnTest.Contains(shortNetTarget) && m_core.NetsReturnedToNormalConnTest.Contains(shortNetRelated)){
						continue;	// This error has got a definite answer. Don't need to complete logic testing for it.
					}

					CTNetInfo relatedNetCT = shortNetRelated.ConnTest[m_mode];
					IActivePin relatedPin = null;
					foreach(IActivePin pin in relatedNetCT.ActivePins){
						if(pin.IsInputReady){
							relatedPin = pin;//IsInputReady is also true for pull forced pins.
							break;	//No point considering other pins, if there's another input one - it can't test the connection as well
									//as this pin.
						}
					}
					//Check we have an input controlled pin to actually test, and that the target is not a constant net.
					if(relatedPin == null || shortNetTarget.IsConstantNet){
						continue;
					}
					bool isPin = (relatedPin is RTPin);
					for(int testNo = 0; testNo < 4; testNo++){	//Reset the block states before attempting to find a
																//new set of states to get the target net writing 0/1.
						foreach(RTLogicBlock block in shortNetTarget.LogicBlocks){
							if(testNo == 0 && shortNetRelated.LogicBlocks.Contains(block)){
								//Only if first test - don't want to constrain the second node in the test we've already done, for a new run
								//of writing states.
								RTLogicBlockNode targetNode = block.GetRTNode(shortNetTarget);
								RTLogicBlockNode relatedNode = block.GetRTNode(shortNetRelated);
								if(!ConstrainRelatedNodeWithoutConstrainingTargetNode(block, targetNode, relatedNode)){
									failed = true;	//Node values not compatible.
									break;
								}
							}
							block.ClearTemporaryConstraints();
							//Set the logic blocks to drive 0000 or 11111 depending on test state.
							DriveValue valueToWrite = testNo % 2 == 0 ? DriveValue.Low : DriveValue.High;
							RTNetBase constraintTestNet = shortNetTarget;
							RTLogicConstraint constraint = new RTLogicConstraint(block.GetRTNode(constraintTestNet), valueToWrite, false);
							if(!block.AddConstraint(constraint, true))
								throw new ConnTestRuntimeException("Connection test internal error: Error setting node {0} during logic testing.", constraint.Node.DisplayName);
							if(shortNetTarget.ConnTest[m_mode].DefaultDriver == null){	//Anomalous, but this is our interest for shorting test,
																						//Driver might not always have provided value set. We should still respect it. see #15612
								RTLogicConstraint floatingConstraint = new RTLogicConstraint(block.GetRTNode(shortNetTarget), TTOutputType.Floating);
								if(!block.AddConstraint(floatingConstraint, true)){
									failed = true;
									break;
								}
							}
							block.PickDefaultState();

							if(!m_core.SetBlockValuesOntoNets(block, false, m_mode)){
								failed = true;
								break;
							}
						}
						if(failed)
							break;

						if(m_core.Config.OutputFullData != ConditionalDecision.False)
							m_core.RecordOutputs(tmpUpdateCount, true, m_mode);
						m_core.ScanForcedAndUpdateExternalHardware();    // write to hardware (dummy for sim mode)

						m_core.ReadFullFuncExternalPinInputs(tmpUpdateCount, true, m_mode);
						if(testNo > 0){
							//Want to read pin from last update, so no need to test pin in first run.
							m_core.ReadInputs(tmpUpdateCount - 1, true, m_mode);
						}
						int additionUpdateTimeForPinTest = isPin ? 1 : 0;

						//Check if this pin has been programmed to drive the correct value, recording the read value in the
						//ctainfo and only checking the value if allowed.
						if(testNo != 0 || !isPin){
							CTStepData stepData;
							if(relatedPin.ConnTest[m_mode].AnalysisData.TryGetValue(tmpUpdateCount - 1, out stepData)){
								if(stepData.ReadVal != CTValue.Void){
									bool readHigh = (stepData.ReadVal == CTValue.High);
									if(readHigh == ((testNo + additionUpdateTimeForPinTest) % 2 == 0)){
										failed = true;
										break;	//Still can't find the error.
									}
								}
							}
						}
						tmpUpdateCount++;
					}

					if(!failed){
						m_core.ScanForcedAndUpdateExternalHardware();
						m_core.ReadInputs(tmpUpdateCount - 1, true, m_mode);
						bool highFound;
						if(!isPin || m_core.ReadPin(relatedPin, out highFound) || highFound){
							error.ErrorType = CTErrorType.OpenOrShort;
							errors.Add(error);
						}
					}
					tmpUpdateCount++;
					foreach(RTLogicBlock block in shortNetTarget.LogicBlocks){
						block.ClearTemporaryConstraints();
					}
				} else if(error.ErrorType.HasFlag(CTErrorType.LogicErrors)){
					errors.Add(error);
				}
				m_core.CheckAbort();
			}
			m_core.ProgressMessage("\n");

			//Update counts
			if(m_mode == CTMode.Logic4){
				TotalIndependentLogicAnalysisTests = tmpUpdateCount;
			} else if(m_mode == CTMode.Logic6){
				TotalLinkedLogicAnalysisTests = tmpUpdateCount;
			}
		}

		//Update reads so that if a net has multiple pins connected we can see what reads it might make to the net.
		private void UpdateValsFound(ref CTValue valsFound, CTNetInfo netCT, uint testNo){
			if(valsFound == CTValue.Void){
				valsFound = netCT.Read[testNo];
				return;
			}
			if(valsFound != CTValue.EdgeCase && valsFound != netCT.Read[testNo]){
				valsFound = CTValue.EdgeCase;	//Actually value read changes in multi test
			}
		}

		/// <summary>
		/// Constrains the related node betore the block so the target node can drive a new value.
		/// </summary>
		/// <param name="block">Block to constrain</param>
		/// <param name="targetNode">Node that will not be constrained by change</param>
		/// <param name="relatedNode">Node that will be constrained by change</param>
		/// <returns>false if we couldn't constrain</returns>
		private bool ConstrainRelatedNodeWithoutConstrainingTargetNode(RTLogicBlock block, RTLogicBlockNode targetNode, RTLogicBlockNode relatedNode){
			bool forceWritable = false;
			if(targetNode.RelevantNet.ConnTest[m_mode].DefaultDriver == null){
				forceWritable = true;
			}
			if(!block.GetValueWhichDoesNotConstrainTarget(targetNode, relatedNode, forceWritable, out TTPinVal valueToWriteToConstrainRelated))
				return false;

			//Constrain
			DriveValue valueToSet;
			if(valueToWriteToConstrainRelated.IsHigh())
				valueToSet = DriveValue.High;
			else
				valueToSet = DriveValue.Low;
			RTLogicConstraint constraintForRelated = new RTLogicConstraint(relatedNode, valueToSet, false);
			if(!block.AddConstraint(constraintForRelated, true))
				return false;

			//Force writable driver if possible
			if(relatedNode.RelevantNet.ConnTest[m_mode].DefaultDriver == null){	//e.g #15612.
				RTLogicConstraint forcedDriveConstraint = new RTLogicConstraint(relatedNode, TTOutputType.Floating);
				if(!block.AddConstraint(forcedDriveConstraint, true))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Cross check to see if we should consider doing logic tests - whether we influence logic or the logic influences us in the correct way to test on
		/// - use read writelist.
		/// </summary>
		internal bool IsLogicShortPossibleToFind(RTNetBase jtagNet, RTNetBase logicNet, CTMode mode){
			CTNetInfo logicNetCT = logicNet.ConnTest[mode];
			CTNetInfo jtagNetCT = jtagNet.ConnTest[mode];

			bool jtagNetTouchesLogic = jtagNetCT.CheckIfReadFromOrWrittenTo();
			bool logicNetTouchesJtag = logicNetCT.CheckIfReadFromOrWrittenTo();

			if(jtagNetTouchesLogic && logicNetTouchesJtag && logicNetCT.Error != CTErrorType.LogicErrors)
				return true;

			return false;
		}

		//Sets up write values caused by the test across all the nets that are affected by logic blocks.
		private void SetupLogicTestNetWriteValues(List<RTNetBase> netsToExamine, int totalNoTests)
		{
			for(int netNo = 0; netNo < netsToExamine.Count; netNo++){
				RTNet net = (RTNet)netsToExamine[netNo];
				CTNetInfo netCT = net.ConnTest[m_mode];
				
				//force active nets to be stuck until we find out they aren't. Logic might stop values being updated.
				netCT.Stuck0 = true;
				netCT.Stuck1 = true;

				foreach(IActivePin pin in netCT.ActivePins){
					CTPinInfo pinCT = pin.ConnTest[m_mode];
					if(pin.IsOutputReady){
						for(uint testNo = 0; testNo < totalNoTests; testNo++){
							if(netCT.Write[testNo] == CTValue.Void)
								netCT.Write[testNo] = pinCT.Write[testNo];
						}
					}
				}

				if(net.LogicBlocks.Count > 0){
					//For all the blocks that affect this net - set the input and check what output gives.
					foreach(RTLogicBlock block in net.LogicBlocks){
						bool failed = false;
						RTLogicBlockNode netNode = block.GetRTNode(net);
						if(netNode.IsOutputCapable){
							for(uint testNo = 0; testNo < totalNoTests; testNo++){
								//Create new constraints to check which node read can read what.
								block.ClearTemporaryConstraints();
								//Control all inputs in line with already assigned "normal" driver values,
								foreach(RTLogicBlockNode node in block.Nodes){
									RTNet relevantNet = node.RelevantNet;
									CTNetInfo relevantNetCt = relevantNet.ConnTest[m_mode];
									if(!relevantNet.IsConstantNet && node.IsInputCapable){
										//N.B.: This does not take into account the net state for "known" high values from active pins, which
										//is possible - least impotant scenario to fix though.
										CTNetDrive dVal = relevantNetCt.Driven[testNo];
										if(dVal != CTNetDrive.None){
											RTLogicConstraint constraint;
											if(dVal == CTNetDrive.High){
												constraint = new RTLogicConstraint(node, DriveValue.High);
											} else if(dVal == CTNetDrive.Low){
												constraint = new RTLogicConstraint(node, DriveValue.Low);
											} else
												throw new ConnTestSetupException("invalid state request on logic device");
											if(!block.AddConstraint(constraint, true) && !block.ContainsNonPowGndConstraint(constraint)){
												failed = true;
												break;
											}
										}
									}
									if(relevantNetCt.LinkLogicDriven != null && relevantNetCt.LinkLogicDriven[testNo] == CTNetDrive.Floating){
										relevantNetCt.LinkLogicDriven[testNo] = CTNetDrive.None;
									}
									if(relevantNetCt.LinkLogicDriven != null && relevantNetCt.LinkLogicDriven[testNo] != CTNetDrive.None){
										CTNetDrive lDVal = relevantNetCt.LinkLogicDriven[testNo];
										RTLogicConstraint constraint;
										if(lDVal == CTNetDrive.High){
											constraint = new RTLogicConstraint(node, DriveValue.High);
										} else if(lDVal == CTNetDrive.Low){
											constraint = new RTLogicConstraint(node, DriveValue.Low);
										} else
											throw new ConnTestSetupException("invalid state request on logic device");
										if(!block.AddConstraint(constraint, true) && !block.ContainsNonPowGndConstraint(constraint)){
											throw new ConnTestSetupException("Error generating logic device state on node {0}", constraint.Node.DisplayName);
										}
									}
								}
								block.PickDefaultState();

								//Everything has been driven by jtag drivers - can look up the relevant value this block produces when the input is controlled.
								if(failed)
									break;

								if(IsBlockOutputKnownFromInputDrivenStates(netNode, block, m_mode, testNo)){
									if(block.CurrentNodeStates[netNode.NodeIndex] == TTPinVal.OutputHigh){
										netCT.Write[testNo] = CTValue.High;
										netCT.LogicOutputting[testNo] = true;
									}
									if(block.CurrentNodeStates[netNode.NodeIndex] == TTPinVal.OutputLow){
										netCT.Write[testNo] = CTValue.Low;
										netCT.LogicOutputting[testNo] = true;
									}
								}
							}
							block.ClearTemporaryConstraints();
						}
					}
				}
			}
		}

		internal bool IsBlockOutputKnownFromInputDrivenStates(RTLogicBlockNode node, RTLogicBlock block, CTMode mode, uint testNo)
		{
			//Driver all the inputs with known values so we know the influence they will have.
			foreach(RTLogicBlockNode blockNode in block.Nodes){
				TTPinVal state = block.CurrentNodeStates[blockNode.NodeIndex];
				CTNetInfo bctInfo = blockNode.RelevantNet.ConnTest[mode];
				if(state.IsActiveInput() &&	blockNode.RelevantNet.ConstantValue != DriveValue.Void && !blockNode.RelevantNet.DontTouch && !blockNode.RelevantNet.HasExcludedDevice){
					if(bctInfo.DefaultDriver != null || blockNode.RelevantNet.IsPowerGround || blockNode.RelevantNet.Float != FloatValue.Nothing){
						if(bctInfo.Driven[testNo] == CTNetDrive.Low || bctInfo.Driven[testNo] == CTNetDrive.High){
							RTLogicConstraint constraint = new RTLogicConstraint(blockNode, bctInfo.Driven[testNo] == CTNetDrive.Low ? DriveValue.Low : DriveValue.High);
							if(!block.AddConstraint(constraint, true)){
								//Allow pre-existing constraints.
								if(!block.ContainsNonPowGndConstraint(constraint)){
									return false;
								}
							}
						}
					}
				}
			}
			//The output is only known if a single driven value is available.
			if(block.ValueAvailable(node, TTPinVal.OutputHigh) && !block.ValueAvailable(node, TTPinVal.OutputLow) && !block.ValueAvailable(node, TTPinVal.OutputFloating)){
				return true;
			}
			if(block.ValueAvailable(node, TTPinVal.OutputLow) && !block.ValueAvailable(node, TTPinVal.OutputHigh) && !block.ValueAvailable(node, TTPinVal.OutputFloating)){
				return true;
			}
			return false;
		}

		internal void CheckHowDriven(RTNetBase logicNet, RTNetBase jtagNet, CTMode mode, uint testNo, ref bool drivenDifferently, ref bool drivenAtAll)
		{
			CTNetInfo logicNetCt = logicNet.ConnTest[mode];
			CTNetInfo jtagNetCt = jtagNet.ConnTest[mode];

			if(!drivenDifferently){
				CTNetDrive logicDrivenVal = logicNetCt.CombinedLogicDrivenValue((int)testNo);
				if(logicDrivenVal != CTNetDrive.None){
					drivenAtAll = true;
				}
				CTNetDrive jtagDrivenVal = jtagNetCt.CombinedLogicDrivenValue((int)testNo);
				if(jtagDrivenVal != CTNetDrive.None){
					drivenAtAll = true;
				}

				if(jtagDrivenVal == logicDrivenVal){
					return;
				}
				if(jtagDrivenVal != CTNetDrive.None || logicDrivenVal != CTNetDrive.None){
					if(jtagDrivenVal == CTNetDrive.High && logicDrivenVal == CTNetDrive.None && logicNet.Float == FloatValue.Up){
						return;
					}
					if(logicDrivenVal == CTNetDrive.High && jtagDrivenVal == CTNetDrive.None && jtagNet.Float == FloatValue.Up){
						return;
					}
					if(jtagDrivenVal == CTNetDrive.Low && logicDrivenVal == CTNetDrive.None && logicNet.Float == FloatValue.Down){
						return;
					}
					if(logicDrivenVal == CTNetDrive.Low && jtagDrivenVal == CTNetDrive.None && jtagNet.Float == FloatValue.Down){
						return;
					}
					drivenDifferently = true;
				}
			}
		}

		/// <summary>
		/// We might have found a direct short, that could be pins on the same logic block, driving different
		/// values on different nets all the time.
		/// I.e things that look like direct shorts, but have values on one side that can not be controlled from the
		/// other side - e.g driven by logic devices.
		/// We need to remove these from the error list. We don't want to remove shorts where the connection between the
		/// two shorted nets exists outside of chip - e.g open tracks.
		/// </summary>
		public void CombineLogicFaults(CTErrorList logicErrors, CTErrorList currentErrors)
		{
			CTErrorList directShortErrors = new CTErrorList();
			CTErrorList invShortErrors = new CTErrorList();
			Dictionary<CTErrorInfo, CTErrorInfo> directErrorToRemove = new Dictionary<CTErrorInfo, CTErrorInfo>();

			foreach(CTErrorInfo logicError in logicErrors){
				if(logicError.IsDirectShort)
					directShortErrors.Add(logicError);
				else
					invShortErrors.Add(logicError);
			}

			//Find duplicated shorts
			foreach(CTErrorInfo shortError in directShortErrors){
				bool foundError = false;
				foreach(CTErrorInfo error in currentErrors){
					bool sameShort = false;
					if(error.IsDirectShort || error.IsInvShort){
						if(shortError.Net == error.Net && error.ShortNets != null){
							sameShort = true;
						} else if(error.ShortNets != null && error.ShortNets.Contains(shortError.Net)){
							sameShort = true;
						} else if(shortError.ShortNets != null && shortError.ShortNets.Contains(error.Net)){
							sameShort = true;
						}
					}

					if(sameShort){
						foundError = true;
						if(error.IsDirectShort && error.ErrorFoundMode == CTMode.Dot4){
							if(shortError.Net == error.Net && error.ShortNets == null)
								error.ShortNets = shortError.ShortNets;
							if(error.ShortNets != null && error.ShortNets.Count == 2){
								RTNet netA = (RTNet)error.ShortNets[0];
								RTNet netB = (RTNet)error.ShortNets[1];
								//Still don't allow direct shorts to be attached to
								//nets that have logic drives as otherwise will be caught as direct shorts across logic.
								//Also don't duplicate shorts - as we'll be checking nets across two mode and e.g a logic test and inv test
								//found the same short - we'll have sotred it here.
								if(!netA.ACDCJtagDriveOK && netA.LogicBlocks.Count > 0 && !netB.ACDCJtagDriveOK && netB.LogicBlocks.Count > 0 && !directErrorToRemove.ContainsKey(error))
									directErrorToRemove.Add(error, shortError);
							}
						} else if(error.IsInvShort && !directErrorToRemove.ContainsKey(error)){
							directErrorToRemove.Add(error, null);
						}
					}
				}
				if(!foundError){
					currentErrors.Add(shortError);
				}
			}
			//Find unreported logic errors (ones that weren't included because we'd already found an error in non logic connection test)
			foreach(CTErrorInfo shortError in invShortErrors){
				bool foundError = false;
				foreach(CTErrorInfo error in currentErrors){
					if(error.IsDirectShort || error.IsInvShort){
						if(shortError.Net == error.Net){
							foundError = true;
						}

						if(error.ShortNets != null && error.ShortNets.Contains(shortError.Net)){
							foundError = true;
						}

						RTNet net = (RTNet)shortError.Net;
						//Double shorts - and invs to logic shorts - need to not be confused with invs to the inaccessible node on the logic block.
						foreach(RTLogicBlock lBlock in net.LogicBlocks){
							RTLogicBlockNode ownerNode = lBlock.GetRTNode(net);
							if(!ownerNode.IsInputCapable){
								foreach(RTLogicBlockNode node in lBlock.Nodes){
									if(node.IsInputCapable){
										if(error.Net == node.RelevantNet || (error.ShortNets != null && error.ShortNets.Contains(node.RelevantNet))){
											foundError = true;
										}
									}
								}
							}
						}
						if(foundError && error.IsInvShort && !directErrorToRemove.ContainsKey(error)){
							directErrorToRemove.Add(error, shortError);
						}
					}
				}
				if(!foundError){	//Need to not be confused if we're only looking at 1 node inv only, when there
									//are bridged nodes too on the same block. e.g 15748.
					currentErrors.Add(shortError);
				}
			}
			//Remove errors previously found which can be shown to be artificial by logic tests.
			foreach(CTErrorInfo error in directErrorToRemove.Keys){
				if(currentErrors.Contains(error)){
					currentErrors.Remove(error);
				}
				//Keep the logic error instead of the direct error that logic error reveals, because it's based on less tenuous evidence?
				if(directErrorToRemove[error] != null){
					currentErrors.Add(directErrorToRemove[error]);
				}
			}

			//The shorts folded and drive XX= errors don't need to be in the error list unless they are found
			//on faultless boards - if they are found on faulty ones they're red herring errors, which don't need
			//to be in the ffera list.
			List<CTErrorInfo> shortedDriveErrors = new List<CTErrorInfo>();
			MultiValueDictionary<RTNetBase, CTMode> netTestLookup = new MultiValueDictionary<RTNetBase, CTMode>();
			//Build a lookup of everything core can find - including logic and non logic errors.
			foreach(CTErrorInfo error in currentErrors){
				if(error.ErrorType == CTErrorType.OpenOrShort && error.ShortNets != null && error.ShortNets.Count == 2){
					netTestLookup.Add(error.ShortNets[0], error.ErrorFoundMode);
					netTestLookup.Add(error.ShortNets[1], error.ErrorFoundMode);
				} else if((error.ErrorType & (CTErrorType.StuckLow | CTErrorType.StuckHigh | CTErrorType.ForcedStuckLow)) == 0){
					netTestLookup.Add(error.Net, error.ErrorFoundMode);
				}
			}

			foreach(CTErrorInfo shortError in currentErrors){
				if(shortError.ErrorFoundMode == CTMode.Dot4){
					CTErrorType justShortedSubType = shortError.ErrorType & (CTErrorType.StuckLow | CTErrorType.StuckHigh | CTErrorType.ForcedStuckLow);
					if(justShortedSubType != CTErrorType.None){
						RTNet net = (RTNet)shortError.Net;
						if(net.LogicBlocks.Count > 0 && !net.ACDCJtagDriveOK){
							shortedDriveErrors.Add(shortError);
						}
						if(netTestLookup.Contains(net)){

							if(shortError.ErrorType == CTErrorType.StuckHigh || shortError.ErrorType == CTErrorType.StuckLow){
								bool shortFound = true;
								//Covering shorts to AC/DC sources
								foreach(CTMode mode in netTestLookup[net]){
									if((shortError.ErrorType == CTErrorType.StuckHigh && net.ConnTest[mode].Stuck1) ||
										(shortError.ErrorType == CTErrorType.StuckLow && net.ConnTest[mode].Stuck0))
										shortFound = false;
								}
								if(shortFound)
									shortedDriveErrors.Add(shortError);
							} else if(shortError.ErrorType == CTErrorType.ForcedStuckLow){
								shortedDriveErrors.Add(shortError);
							}
						}
					}
				}
			}

			foreach(CTErrorInfo driverError in shortedDriveErrors){
				currentErrors.Remove(driverError);
			}
		}

		private void OutputProgress(int done, int total)
		{
			if(total <= 0){
				m_core.ProgressMessage("");
				return;
			}
			int percentage = (int)(100.0 * done / total);
			if(percentage < 100){
				m_core.ProgressMessage("Checking analysis:  {0}%" + (char)13, percentage);
			} else{
				m_core.ProgressMessage("");
			}
		}
	}
}
