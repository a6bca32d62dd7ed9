/*
 * Shows live values of ladder program variables read from a running target, in a tree view bound
 * to an observable collection of rows whose last row, named "+", is where new names are typed or
 * placed. Renaming a row resolves it through watchListInfo and queues a fresh "+" row at the end.
 * DebugUpdateVariables is called with a packet: ladder variables are read with typed requests,
 * while debug-info variables are read as raw memory and decoded, recursing through three
 * UpdateMemberVariables overloads for structs, function blocks, strings and arrays. When a
 * different program arrives, LadderProgramChanged saves the current names as XML, resets
 * watchListInfo with a path built from the new program file, and reloads that program's saved
 * names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;

using static Telvotec.Communications.TargetCommunications;
using Telvotec.Communications;
using Telvotec.Communications.TelvotecEZLadder;
using Telvotec.Controls;
using static Telvotec.Elf.Dwarf;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.WatchList;
using Telvotec.EZLadder.Properties;
using Telvotec.EZLadder.Windows.Variables;
using Telvotec.WPF;
using System.Collections;
using DW.WPFToolkit;

namespace Telvotec.EZLadder.Windows.Monitor
{
    // WatchListWindow class

    [System.Reflection.Obfuscation(ApplyToMembers = true)]
    public partial class WatchListWindow : UserControl
	{
		/// <summary>
		/// Resolves row names to type and address information and decodes raw bytes into values; it
		/// starts with null arguments until LadderProgramChanged supplies a program.
		/// </summary>
		private WatchListInfo2 watchListInfo;
		/// <summary>
		/// Rows bound to the tree view; a row named "+" marks the entry row and is never saved or
		/// deleted.
		/// </summary>
		private ObservableCollection<WatchListVariable> variables;

		public WatchListWindow()
		{
			watchListInfo = new WatchListInfo2(null, null);

			variables = new ObservableCollection<WatchListVariable>();
			// Hooks PropertyChanged on rows added to the collection; only Add actions are handled
			// here.
			variables.CollectionChanged += (object send, NotifyCollectionChangedEventArgs args) =>
			{
				if (args.Action == NotifyCollectionChangedAction.Add)
				{
					foreach (WatchListVariable x in args.NewItems)
					{
						x.PropertyChanged += (object prop_send, PropertyChangedEventArgs prop_args) =>
						{
							if (prop_args.PropertyName == "Name")
							{
								WatchListVariable v = prop_send as WatchListVariable;
								// This tests the last row rather than v: once the "+" row has been
								// renamed, the last name is neither empty nor "+", so a new "+"
								// row is queued through the dispatcher to run after the current
								// property change has finished.
								if (!string.IsNullOrEmpty(variables.Last().Name) && variables.Last().Name != "+")
								{
									Dispatcher.BeginInvoke(new System.Action(() =>
									{
										variables.Add(new WatchListVariable(null, "+"));
									}));
								}
								// An unresolved name is marked Invalid with its value cleared; its
								// zero Address_Offset then makes DebugUpdateVariables skip the
								// memory read for it.
								if (!watchListInfo.FindVariableInfo(v))
								{
									v.TypeName = "Invalid";
									v.Value = null;
									v.Address_Offset = 0;
								}
							}
						};
					}
				}
			};

			// Must run before treeViewList is used below, since the control is created by the
			// XAML.
			InitializeComponent();

			this.treeViewList.ItemsSource = variables;

			// Added after the handler is in place, so renaming this row later appends the next "+"
			// row.
			variables.Add(new WatchListVariable(null, "+"));

			watchListInfo.IsDisplayHexEnabled = Settings.Default.IsDisplayHexEnabled;

			// The menu item is found by its header text "Hexadecimal"; if no header matches, item
			// is null and the check mark is left as it is.
			MenuItem item = this.treeViewList.ContextMenu.Items.OfType<object>().Where(i => i.GetType() == typeof(MenuItem)).Cast<MenuItem>().Where(m => m.Header.ToString() == "Hexadecimal").FirstOrDefault();
			if (item != null)
				item.IsChecked = watchListInfo.IsDisplayHexEnabled;
		}

		private void MenuItem_ContextDelete_Click(object sender, RoutedEventArgs e)
		{
			if (this.treeViewList.SelectedItem != null)
			{
				WatchListVariable v = this.treeViewList.SelectedItem as WatchListVariable;
				// The "+" entry row cannot be removed.
				if (v != null && v.Name != "+")
					variables.Remove(v);
			}
		}

		private void treeViewList_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// Reuses the context menu handler; passing null for its event arguments works because
			// that handler does not use them.
			if (e.Key == Key.Delete)
				MenuItem_ContextDelete_Click(sender, null);
		}

		/// <summary>
		/// Does nothing when ldData is the program already loaded. SaveState must run before the
		/// reset because it writes using the old program's FileName and LdData. If fileName or
		/// ldData is null, the old program is saved and reset but nothing is loaded, so the
		/// existing rows stay.
		/// </summary>
		public void LadderProgramChanged(string fileName, LDData ldData)
		{
			if (watchListInfo.LdData != null && watchListInfo.LdData != ldData)
				SaveState();

			if (watchListInfo.LdData != null && watchListInfo.LdData != ldData)
			{
				if (watchListInfo.LdData.dbgInfo != null)
				{
					watchListInfo.LdData.ResetDebugInfo();
					watchListInfo.Reset();
				}
			}

			if (fileName != null && ldData != null && watchListInfo.LdData != ldData)
			{
				watchListInfo.Reset(Path.ChangeExtension(fileName, "dbg"), ldData);
				LoadState();
			}
		}

		/// <summary>
		/// Drops debug info held by the current program and watchListInfo's state; the rows
		/// themselves are kept.
		/// </summary>
		public void LadderProgramCompiled()
		{
			if (watchListInfo.LdData != null)
			{
				watchListInfo.LdData.ResetDebugInfo();
				watchListInfo.Reset();
			}
		}

		/// <summary>
		/// Refreshes every row from the packet; a read error on one row leaves its previous Value
		/// and moves on to the next row.
		/// </summary>
		public void DebugUpdateVariables(TelvotecEZLadderPacket ezPacket)
		{
			if (variables == null || ezPacket == null)
				return;

			foreach (WatchListVariable v in variables)
			{
				// IsVarDef rows are ladder variables read by typed requests at VarDef.dwVarOffset;
				// all other rows are read as raw bytes at Address_Offset.
				if (v.IsVarDef)
				{
					try
					{
						object value = null;
						switch (v.VarDef.VarAttrib)
						{
							case enumVariableAttributes.Boolean:
								if (ezPacket.ReadVariable((uint)TelvotecEZLadderPacket.enumPacketType.ReadBool, v.VarDef.dwVarOffset, ref value) != enumPacketError.NoError)
									continue;
								break;

							case enumVariableAttributes.Integer:
								if (ezPacket.ReadVariable((uint)TelvotecEZLadderPacket.enumPacketType.ReadInt, v.VarDef.dwVarOffset, ref value) != enumPacketError.NoError)
									continue;
								// For example, an integer 255 becomes the string "0xFF" when hex
								// display is on.
								if (watchListInfo.IsDisplayHexEnabled == true)
									value = string.Format("0x{0:X}", value);
								break;

							case enumVariableAttributes.Timer:
								if (ezPacket.ReadVariable((uint)TelvotecEZLadderPacket.enumPacketType.ReadInt, v.VarDef.dwVarOffset, ref value) != enumPacketError.NoError)
									continue;
								// Timers are read as integers and shown as text from
								// LdData.CvtTimeToString.
								value = watchListInfo.LdData.CvtTimeToString((int)value, true);
								break;

							case enumVariableAttributes.Real:
								if (ezPacket.ReadVariable((uint)TelvotecEZLadderPacket.enumPacketType.ReadReal, v.VarDef.dwVarOffset, ref value) != enumPacketError.NoError)
									continue;
								break;
						}
						// For attributes outside the switch, value stays null, so the row keeps
						// its old Value.
						if (value != null)
							v.Value = value;
					}
					catch (Exception ex)
					{
						ErrorMessageBox.ShowDialog("ERROR Updating WatchList variables (1)", ex);
					}
				}
				else
				{
					try
					{
						byte[] data = null;
						// Collapsed rows that have children are skipped, so no memory is read for
						// them.
						if (v.MemberVariables != null && !v.IsTreeViewItemExpanded)
							continue;
						// Reads v.Size bytes at the row's address; a zero address or size skips
						// the row.
						if (v.Address_Offset != 0 && v.Size > 0 && ezPacket.ReadMemory(v.Address_Offset, out data, v.Size) == enumPacketError.NoError)
						{
							if ((v.IsStFunctionBlock == true || v.IsStruct == true) && v.Address_Offset != 0 && v.Size != 0)
							{
								UpdateMemberVariables(ezPacket, v, v.Address_Offset, data);
							}
							else if (v.IsArray == false && v.IsString == false)
							{
								v.Value = watchListInfo.GetVariableValue(data, 0, v.TypeName);
							}
							else if (v.IsArray == false && v.IsString == true) 
							{
								// A string object holds a pointer and a current length; these are
								// read from the block, and a second read at ST_ptr fetches
								// ST_length bytes of text, replacing data.
								Telvotec.Elf.Dwarf.Object obj = v.DiEntry.GetTypeObject(null, null, null);
								if (obj != null && (obj.Name == "STString" || obj.Name.StartsWith("STString2<")))        
								{
									ObjectMember pm = obj.Members.Where(p => p.Name == "ptr").FirstOrDefault();
									if (pm != null && v.TypeInfo != null)
									{
										v.TypeInfo.ST_ptr = (uint)watchListInfo.GetVariableValue(data, pm);
									}
									ObjectMember sm = obj.Members.Where(p => p.Name == "curLength").FirstOrDefault();
									if (sm != null && v.TypeInfo != null)
									{
										v.TypeInfo.ST_length = (short)watchListInfo.GetVariableValue(data, sm);
									}
								}

								// If either ptr or length is zero, the Value is left unchanged.
								if (v.TypeInfo != null && v.TypeInfo.ST_ptr != 0 && v.TypeInfo.ST_length != 0 && ezPacket.ReadMemory(v.TypeInfo.ST_ptr, out data, v.TypeInfo.ST_length) == enumPacketError.NoError)
								{
									v.Value = watchListInfo.GetVariableValue(data, 0, v.TypeInfo.ST_length, v.TypeName);
								}
							}
							else if (v.IsArray == true && v.TypeInfo != null)
							{
								Telvotec.Elf.Dwarf.Object obj = v.DiEntry.GetTypeObject(null, null, null);
								if (obj != null)
								{
									if (obj.Name != null)
									{
										// For STArray and STArray2 objects, the ptr and length
										// members locate the elements; both must be found before
										// members are refreshed.
										if (obj.Name.StartsWith("STArray<") || obj.Name.StartsWith("STArray2<"))
										{
											ObjectMember pm = obj.Members.Where(p => p.Name == "ptr").FirstOrDefault();
											if (pm != null)
											{
												v.TypeInfo.ST_ptr = (uint)watchListInfo.GetVariableValue(data, pm);
											}
											ObjectMember lm = obj.Members.Where(p => p.Name == "length").FirstOrDefault();
											if (lm != null)
											{
												v.TypeInfo.ST_length = (int)watchListInfo.GetVariableValue(data, lm);
											}
											if (pm != null && lm != null)
											{
												if (v.TypeInfo.ST_ptr != v.Address_Offset)
												{
				                                    // When elements sit inside the block already read,
				                                    // the bytes from ST_ptr onward are sliced out; for
				                                    // example, Address_Offset 0x1000, ST_ptr 0x1008 and
				                                    // a 32-byte block give a 24-byte copy starting at
				                                    // index 8.
				                                    byte[] data2 = new byte[data.Length - (v.TypeInfo.ST_ptr - v.Address_Offset)];
				                                    Buffer.BlockCopy(data, (int)(v.TypeInfo.ST_ptr - v.Address_Offset), data2, 0, data2.Length);
				                                    UpdateMemberVariables(ezPacket, v, 0, data2);
												}
												else
												{
													UpdateMemberVariables(ezPacket, v, 0, data);
												}
											}
										}
									}
								}
							}
						}
					}
					catch(Exception e)
					{
						ErrorMessageBox.ShowDialog("ERROR Updating WatchList variables (2)", e);
					}
				}
			}
		}

		/// <summary>
		/// Top-level entry: an expanded row with children recurses into them from offset 0; a
		/// collapsed row without children is decoded whole. Other combinations change nothing.
		/// </summary>
		private void UpdateMemberVariables(TelvotecEZLadderPacket ezPacket, WatchListVariable variable, uint dataAddress, byte[] data)
		{
			if (variable.IsTreeViewItemExpanded)
			{
				if (variable.MemberVariables != null)
				{
					UpdateMemberVariables(ezPacket, variable.MemberVariables, variable.TypeInfo, null, dataAddress, data, 0);
					return;
				}
			}
			else
			{
				if (variable.MemberVariables == null)
				{
					if (data != null)
					{
						// The block was read starting at the row's own address, so its value starts at index 0.
						variable.Value = watchListInfo.GetVariableValue(data, 0, variable.TypeName);
					}
				}
			}
		}

		/// <summary>
		/// Walks member rows. Each member's Address_Offset is added to dataOff, which carries the
		/// parent's position within data; dataAddress is the target address the caller pairs with
		/// the block and is used by the array checks.
		/// </summary>
		private void UpdateMemberVariables(TelvotecEZLadderPacket ezPacket, IEnumerable<WatchListMemberVariable> variableList, VariableTypeInfo typeInfo, Telvotec.Elf.Dwarf.Object parentObj, uint dataAddress, byte[] data, int dataOff)
		{
			// Base address for members that need their own read; it is taken from typeInfo.ST_ptr
			// the first time such a member is met and reused for the rest.
			uint ptr = 0;

			foreach (WatchListMemberVariable v in variableList)
			{
				int off = 0;

				// Leaf members are decoded in place from the shared block.
				if (v.MemberVariables == null && data != null && v.IsArray == false && v.IsString == false && v.IsEnumeration == false)
				{
					v.Value = watchListInfo.GetVariableValue(data, (int)v.Address_Offset + dataOff, 0, v.TypeName, out off);
				}
				else if (v.IsString == true && v.TypeInfo != null)
				{
					// Same pointer and length scheme as a top-level string, but the members are
					// read at the member's position within the block.
					if (v.TypeInfo.TemplateTypeObject != null)
					{
						if (v.TypeInfo.TemplateTypeObject.Name == "STString" || v.TypeInfo.TemplateTypeObject.Name.StartsWith("STString2<"))
						{
							ObjectMember pm = v.TypeInfo.TemplateTypeObject.Members.Where(p => p.Name == "ptr").FirstOrDefault();
							if (pm != null)
							{
								v.TypeInfo.ST_ptr = (uint)watchListInfo.GetVariableValue(data, (int)v.Address_Offset + dataOff, pm, false);
							}
							ObjectMember sm = v.TypeInfo.TemplateTypeObject.Members.Where(p => p.Name == "curLength").FirstOrDefault();
							if (sm != null)
							{
								v.TypeInfo.ST_length = (short)watchListInfo.GetVariableValue(data, (int)v.Address_Offset + dataOff, sm, false);
							}
						}
					}
					// Unlike a top-level string, a zero pointer or length clears the value here.
					if (v.TypeInfo.ST_ptr != 0 && v.TypeInfo.ST_length != 0)
					{
						byte[] data2 = null;
						if (ezPacket.ReadMemory(v.TypeInfo.ST_ptr, out data2, v.TypeInfo.ST_length) == enumPacketError.NoError)
						{
							v.Value = watchListInfo.GetVariableValue(data2, 0, v.TypeInfo.ST_length, v.TypeName);
						}
					}
					else
					{
						v.Value = null;
					}
				}
				else if (v.IsArray == true && v.TypeInfo != null)
				{
					uint ptrOff = 0;
					// Arrays are refreshed only while expanded.
					if (v.IsTreeViewItemExpanded == true)
					{
						// An "array" member means the elements are stored inline, so ST_ptr is
						// computed from dataAddress plus the location data and member offset;
						// otherwise it is read from the "ptr" member.
						ObjectMember pm = v.TypeInfo.TemplateTypeObject.Members.Where(p => p.Name == "array").FirstOrDefault();
						if (pm != null)
						{
							if (pm != null)
							{
								v.TypeInfo.TemplateTypeDiEntry?.GetLocationData(out ptrOff);
								v.TypeInfo.ST_ptr = (uint)dataAddress + ptrOff + pm.DataMemberLocation;
							}
						}
						else
						{
							pm = v.TypeInfo.TemplateTypeObject.Members.Where(p => p.Name == "ptr").FirstOrDefault();
							if (pm != null)
							{
								v.TypeInfo.ST_ptr = (uint)watchListInfo.GetVariableValue(data, (int)v.Address_Offset + dataOff, pm, false);
							}
						}

						ObjectMember lm = v.TypeInfo.TemplateTypeObject.Members.Where(p => p.Name == "length").FirstOrDefault();
						if (lm != null)
						{
							v.TypeInfo.ST_length = (int)watchListInfo.GetVariableValue(data, (int)v.Address_Offset + dataOff, lm, false);
						}
						if (v.TypeInfo.ST_ptr != 0 && v.TypeInfo.ST_length != 0 && v.MemberVariables != null && v.IsTreeViewItemExpanded)
						{
							if (v.TypeInfo != null)
							{
								// If the elements lie within the block already read they are
								// decoded from it; for example, dataAddress 0x2000, a 64-byte
								// block, ST_ptr 0x2010 and length 8 pass, giving verticleOff 16.
								// Otherwise the elements are read separately below.
								if (v.TypeInfo.ST_ptr >= dataAddress && v.TypeInfo.ST_ptr + v.TypeInfo.ST_length < dataAddress + data.Length)	// variables in previously read memory
								{
									int verticleOff = (int)(v.TypeInfo.ST_ptr - dataAddress);
									foreach (WatchListMemberVariable mv in v.MemberVariables)
									{
										if (mv.IsStruct == false && mv.Size > 0)
										{
											// array of primitive types...
											if (mv.TypeName != null)
											{
												mv.Value = watchListInfo.GetVariableValue(data, verticleOff + (int)mv.Address_Offset + dataOff, mv.TypeName);
											}
											else
											{
												if (v != null && v.TypeInfo != null && v.TypeInfo.TypeName != null)
												{
													mv.Value = watchListInfo.GetVariableValue(data, verticleOff + (int)mv.Address_Offset + dataOff, v.TypeInfo.TypeName);
												}
												else if (v != null && v.TypeInfo != null && v.TypeInfo.TemplateTypeObject != null && v.TypeInfo.TemplateTypeObject.ObjectType != null)
												{
													mv.Value = watchListInfo.GetVariableValue(data, verticleOff + (int)mv.Address_Offset + dataOff, v.TypeInfo.TemplateTypeObject.ObjectType);
												}
											}
										}
										else
										{
											// The first struct element without child rows ends the
											// loop, so later elements are not refreshed on this
											// pass.
											if (mv.MemberVariables == null)
												break;
											if (mv.Size > 0)
											{
												UpdateMemberVariables(ezPacket, mv.MemberVariables, mv.TypeInfo, null, dataAddress, data, verticleOff + (int)mv.Address_Offset + dataOff);
											}
										}
									}
								}
								else if (ezPacket.ReadMemory(v.TypeInfo.ST_ptr, out byte[] dataEx, v.TypeInfo.TemplateTypeObject.ByteSize) == enumPacketError.NoError)
								{
									foreach (WatchListMemberVariable mv in v.MemberVariables)
									{
										if (mv.IsStruct == false && mv.Size > 0)
										{
											if (mv.TypeName != null)
											{
												mv.Value = watchListInfo.GetVariableValue(dataEx, (int)mv.Address_Offset + dataOff, mv.TypeName);
											}
											else
											{
												if (v != null && v.TypeInfo != null && v.TypeInfo.TypeName != null)
												{
													mv.Value = watchListInfo.GetVariableValue(dataEx, (int)mv.Address_Offset + dataOff, v.TypeInfo.TypeName);
												}
												else if (v != null && v.TypeInfo != null && v.TypeInfo.TemplateTypeObject != null && v.TypeInfo.TemplateTypeObject.ObjectType != null)
												{
													mv.Value = watchListInfo.GetVariableValue(dataEx, (int)mv.Address_Offset + dataOff, v.TypeInfo.TemplateTypeObject.ObjectType);
												}
											}
										}
										else
										{
											if (mv.MemberVariables == null)
												break;
											if (mv.Size > 0)
											{
												UpdateMemberVariables(ezPacket, mv.MemberVariables, mv.TypeInfo, null, dataAddress, dataEx, (int)mv.Address_Offset + dataOff);
											}
										}
									}
								}
							}
						}
					}
				}
				else if (v.IsEnumeration == true && v.TypeInfo != null)
				{
					// Enumerations are decoded against the template type object, and only when one
					// is present.
					if (v.TypeInfo.TemplateTypeObject != null)
					{
						v.Value = watchListInfo.GetVariableValue(data, (int)v.Address_Offset + dataOff, v.TypeInfo.TemplateTypeObject);
					}
				}
				else
				{
					// Nested structs and function blocks recurse with both address and offset
					// shifted by the member's offset, and only while expanded.
					if ((v.IsStruct == true || v.IsStFunctionBlock == true) && v.TypeInfo != null)
					{
						if (v.MemberVariables != null && v.IsTreeViewItemExpanded == true)
						{
							UpdateMemberVariables(ezPacket, v.MemberVariables, v.TypeInfo, null, (uint)(dataAddress + v.Address_Offset), data, dataOff + (int)v.Address_Offset);
						}
					}
					else
					{
						// Other members under a parent with type info are read on their own at ptr
						// plus the member's offset.
						if (typeInfo != null)
						{
							if (ptr == 0)
								ptr = typeInfo.ST_ptr;
							UpdateMemberVariables(ezPacket, v, typeInfo.TemplateTypeObject, (uint)(ptr + v.Address_Offset));
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads variable.Size bytes at address and recurses over the children from offset 0; this
		/// happens only when the row is expanded, has children, obj is not null and the size is
		/// positive.
		/// </summary>
		private void UpdateMemberVariables(TelvotecEZLadderPacket ezPacket, WatchListMemberVariable variable, Telvotec.Elf.Dwarf.Object obj, uint address)
		{
			if (variable.IsTreeViewItemExpanded && variable.MemberVariables != null)
			{
				if (obj != null)
				{
					if (variable.Size > 0)
					{
						if (ezPacket.ReadMemory(address, out byte[] data, variable.Size) == enumPacketError.NoError)
						{
							UpdateMemberVariables(ezPacket, variable.MemberVariables, variable.TypeInfo, obj, address, data, 0);
						}
					}
				}
			}
		}

		/// <summary>
		/// Renaming the "+" row goes through the Name handler, which resolves the name and appends
		/// a new "+" row; otherwise a row is added without changing the "+" row.
		/// </summary>
		public void AddVariableToWatchlist(string varName)
		{
			WatchListVariable last = variables.LastOrDefault();
			if (last.Name == "+")
			{
				last.Name = varName;
			}
			else
			{
				variables.Add(new WatchListVariable(null, varName));
			}
		}

		/// <summary>
		/// Writes all names except "+" as an XML list of strings to watchListInfo.FileName. An
		/// empty list writes nothing, so any earlier file is kept, and errors are ignored.
		/// </summary>
		private void SaveState()
		{
			if (watchListInfo.LdData != null)
			{                
				try
				{
					IEnumerable<string> names = variables.Where(v => v.Name != "+").Select(v => v.Name);
					if (names.Count() != 0)
					{
						List<string> list = names.ToList();
						using (StreamWriter sw = new StreamWriter(watchListInfo.FileName))
						{
							XmlSerializer xs = new XmlSerializer(typeof(List<string>));
							xs.Serialize(sw, list);
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Clears the rows, then adds only saved names that resolve, whereas names typed in later
		/// stay visible as Invalid. The "+" row is appended whether or not the file could be read.
		/// </summary>
		private void LoadState()
		{
			variables.Clear();

			if (watchListInfo.LdData != null && !string.IsNullOrEmpty(watchListInfo.FileName) && File.Exists(watchListInfo.FileName))
			{
				try
				{
					using (StreamReader f = new StreamReader(watchListInfo.FileName))
					{
						XmlSerializer x = new XmlSerializer(typeof(List<string>));
						object o = x.Deserialize(f);
						if (o != null)
						{
							foreach (string v in o as List<string>)
							{
								WatchListVariable variable = new WatchListVariable(null, v);
								if (watchListInfo.FindVariableInfo(variable) == true)
								{
									variables.Add(variable);
								}
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
			variables.Add(new WatchListVariable(null, "+"));
		}

		/// <summary>
		/// Stores the check state and saves it to settings; integer ladder variables use it on the
		/// next update.
		/// </summary>
		private void MenuItem_Clicked_Hexadecimal(object sender, RoutedEventArgs e)
		{
			MenuItem item = sender as MenuItem;
			if (item != null)
			{
				watchListInfo.IsDisplayHexEnabled = item.IsChecked;
				Settings.Default.IsDisplayHexEnabled = watchListInfo.IsDisplayHexEnabled;
				Settings.Default.Save();
			}
		}

		/// <summary>
		/// Opens a read-only variable picker limited to boolean, integer, real and timer variables.
		/// The choice is written only into a trailing "+" row; if the last row is not "+", the
		/// selection is dropped.
		/// </summary>
		private void EditableTextBlock_BrowseButtonClick(object sender, RoutedEventArgs e)
		{
			try
			{
				VariableDialog variableDialog = new VariableDialog(watchListInfo.LdData);
				variableDialog.SupportedVarAttribs = enumVariableAttributes.Boolean | enumVariableAttributes.Integer
					| enumVariableAttributes.Real | enumVariableAttributes.Timer;
				variableDialog.IsReadonly = true;
				variableDialog.ShowHidden = true;
				variableDialog.ShowSTGlobalVariables = true;
				if (variableDialog.ShowDialog(WindowExtensions.handleMainWnd) == true)
				{
					WatchListVariable v = variables.Last();
					if (v != null && v.Name == "+" && variableDialog.SelectedVariable != null)
						v.Name = variableDialog.SelectedVariable.Name;
				}
			}
			catch (Exception ex)
			{
				ErrorMessageBox.ShowDialog(ex);
			}
		}
	}
}
