/*
 * Binds one process launcher ID to a callback, together with the description, two key/shift
 * shortcuts and shortcut text read from the launcher info at construction. EventHandlerList uses
 * CanHandle to dispatch keys and IsSameHandler to replace duplicates.
 */
using rt_basic;
using RT_ClientServerInterface;
using SCHInterfaces;
using System;

namespace Melnotro.Sch.Core.Interactive
{
	public class HandlerInfo : IHandlerInfo
	{
		public string Id { get; set; }

		public Action<object> Handler { get; set; }

		public string Description { get; set; }

		public int Key { get; set; }

		public TShiftState Shift { get; set; }

		public int Key2 { get; set; }

		public TShiftState Shift2 { get; set; }

		public string ShortcutText { get; set; }

		public HandlerInfo(IProcessLauncherInfo info, string id, Action<object> handler)
		{
			Id = id;
			Handler = handler;
			Description = info.GetDescription();
			Key = info.GetKey();
			Shift = info.GetShift();
			Key2 = info.GetKey2();
			Shift2 = info.GetShift2();
			ShortcutText = info.GetShortcutText();
		}

		/// <summary>
		/// The parameterless callback is adapted by ignoring the argument.
		/// </summary>
		public HandlerInfo(IProcessLauncherInfo info, string id, Action handler) : this(info, id, _ =>
		{
			handler();
			return;
		})
		{ }

		public bool CanHandle(int key, TShiftState shiftState)
		{
			// Either binding matches on its own, but key and shift must agree as a pair; for
			// example, key 65 with Shift S matches a handler whose Key is 65 and Shift is S,
			// whatever Key2 holds.
			return (Key == key && Shift == shiftState) || (Key2 == key && Shift2 == shiftState);
		}

		public bool IsSameHandler(IHandlerInfo argHandlerInfo)
		{
			// Equal IDs are enough. Otherwise all four key and shift values must agree, so sharing
			// only one binding does not make two handlers the same.
			return Id == argHandlerInfo.GetPLID() ||
			       (Key == argHandlerInfo.GetKey() &&
			        Shift == argHandlerInfo.GetShift() &&
			        Key2 == argHandlerInfo.GetKey2() &&
			        Shift2 == argHandlerInfo.GetShift2());
		}

		public void Invoke()
		{
			// The parameterless Invoke passes null as the handler argument.
			Handler(null);
		}

		public void Invoke(object argArg)
		{
			Handler(argArg);
		}

		public string GetPLID()
		{
			return Id;
		}

		public string GetDescription()
		{
			return Description;
		}

		public int GetKey()
		{
			return Key;
		}

		public TShiftState GetShift()
		{
			return Shift;
		}

		public int GetKey2()
		{
			return Key2;
		}

		public TShiftState GetShift2()
		{
			return Shift2;
		}

		public string GetShortcutText()
		{
			return ShortcutText;
		}
	}
}
