/*
 * Reads and writes a binary tree of filter criteria. DxCriteriaV1 holds a root list. Read clears
 * that list, reads an Int32 count of top-level items and builds each one through the recursive
 * ReadItem. ReadItem consumes the two flags that DxCustomCriteriaItem.WriteData emits, then either
 * a list's operator byte and child count, or a leaf's display value, id, operator byte and variant
 * value. DxUtils handles the length-prefixed strings and the tagged variant values for both
 * directions.
 */
using Melnotro.Dxp.Classes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Melnotro.BOM.Filtering
{
  /// <summary>
  /// Owns the root list; the root's own negation flag and operator are never stored, so they are
  /// reset on read and left out on write.
  /// </summary>
  internal sealed class DxCriteriaV1
  {
    public DxCriteriaItemList Root { get; }


    public DxCriteriaV1() : this(new DxCriteriaItemList()) { }


    public DxCriteriaV1(DxCriteriaItemList root)
    {
      Root = root;
    }


    public static DxCriteriaV1 Read(BinaryReader reader)
    {
      var result = new DxCriteriaV1();
      result.ReadData(reader);
      return result;
    }


    public void Write(BinaryWriter writer)
    {
      WriteData(writer);
    }


    private void Clear()
    {
      Root.Clear();
      Root.IsNot = false;
      Root.BoolOperator = DxBoolOperator.And;
    }


    private void ReadData(BinaryReader reader)
    {
      // Clearing first means a reused instance holds only the items just read, under an unnegated
      // And root.
      Clear();
      var count = reader.ReadInt32();
      for (var i = 0; i < count; ++i)
        ReadItem(reader, Root);
    }


    private void WriteData(BinaryWriter writer)
    {
      // Only the count and the children are written, which is what ReadData expects: a count, then
      // items.
      writer.Write(Root.Items.Count);
      foreach (var item in Root.Items)
        item.WriteData(writer);
    }


    private void ReadItem(BinaryReader reader, DxCriteriaItemList itemList)
    {
      // Field order must match WriteData: list flag, negation flag, then either operator byte and
      // child count, or display value, id, operator byte and variant.
      var isItemList = reader.ReadBoolean();
      var isNot = reader.ReadBoolean();
      DxCustomCriteriaItem item;
      if (isItemList)
      {
        var boolOperator = (DxBoolOperator)reader.ReadByte();
        // The sub-list is attached to its parent before its children are read, so the recursion
        // adds them in stream order.
        var subList = itemList.AddList(boolOperator);
        item = subList;
        var count = reader.ReadInt32();
        for (var i = 0; i < count; ++i)
          ReadItem(reader, subList);
      }
      else
      {
        var displayValue = DxUtils.ReadString(reader);
        var id = DxUtils.ReadString(reader);
        var oper = (DxOperatorType)reader.ReadByte();
        var value = DxUtils.ReadVariant(reader);
        item = itemList.AddItem(id, oper, value, displayValue);
      }

      item.IsNot = isNot;
      // The base ReadData reads nothing and neither subclass overrides it, so this call consumes
      // no bytes.
      item.ReadData(reader);
    }


  }


  internal abstract class DxCustomCriteriaItem
  {
    public abstract bool IsItemList { get; }

    public bool IsNot { get; set; }


    public virtual void ReadData(BinaryReader reader)
    {
    }


    /// <summary>
    /// Every item begins with these two booleans, which ReadItem reads before it decides the item's
    /// kind.
    /// </summary>
    public virtual void WriteData(BinaryWriter writer)
    {
      writer.Write(IsItemList);
      writer.Write(IsNot);
    }
  }


  internal sealed class DxCriteriaItemList : DxCustomCriteriaItem
  {
    /// <summary>
    /// Uses the zero value of the operator enum.
    /// </summary>
    public DxCriteriaItemList() : this(default(DxBoolOperator))
    {
    }


    public List<DxCustomCriteriaItem> Items { get; } = new List<DxCustomCriteriaItem>();

    public DxCriteriaItemList(DxBoolOperator boolOperator)
    {
      BoolOperator = boolOperator;
    }


    public override bool IsItemList => true;

    public DxBoolOperator BoolOperator { get; set; }


    public DxCriteriaItem AddItem(string id, DxOperatorType oper, object value, string displayValue)
    {
      var item = new DxCriteriaItem(displayValue, id, oper, value);
      Items.Add(item);
      return item;
    }


    public DxCriteriaItemList AddList(DxBoolOperator boolOperator)
    {
      var subList = new DxCriteriaItemList(boolOperator);
      Items.Add(subList);
      return subList;
    }


    public void Clear()
    {
      Items.Clear();
    }


    public override void WriteData(BinaryWriter writer)
    {
      base.WriteData(writer);
      // Operator as one byte, then child count and children recursively, in the order ReadItem
      // reads them.
      writer.Write((byte)BoolOperator);
      writer.Write(Items.Count);
      foreach (var item in Items)
        item.WriteData(writer);
    }
  }


  internal sealed class DxCriteriaItem : DxCustomCriteriaItem
  {
    public DxCriteriaItem(string displayValue, string id, DxOperatorType oper, object value)
    {
      DisplayValue = displayValue;
      Id = id;
      Operator = oper;
      Value = value;
    }


    public override bool IsItemList => false;

    public string DisplayValue { get; set; }
    public string Id { get; set; }
    public DxOperatorType Operator { get; set; }
    public object Value { get; set; }


    public override void WriteData(BinaryWriter writer)
    {
      base.WriteData(writer);
      DxUtils.WriteString(writer, DisplayValue);
      DxUtils.WriteString(writer, Id);
      writer.Write((byte)Operator);
      DxUtils.WriteVariant(writer, Value);
    }
  }


  internal static class DxUtils
  {

    /// <summary>
    /// Reads an Int32 byte length and then that many bytes, decoded with the platform default
    /// encoding; WriteString must use the same encoding.
    /// </summary>
    public static string ReadString(BinaryReader reader)
    {
      var len = reader.ReadInt32();
      var data = reader.ReadBytes(len);
      return Encoding.Default.GetString(data);
    }


    public static void WriteString(BinaryWriter writer, string value)
    {
      // The prefix is the byte count, not the character count, so multibyte characters give a
      // length larger than value.Length.
      var len = Encoding.Default.GetByteCount(value);
      writer.Write(len);
      var data = Encoding.Default.GetBytes(value);
      writer.Write(data);
    }


    public static object ReadVariant(BinaryReader reader)
    {
      var valType = (ValueType)reader.ReadByte();

      string ReadString()
      {
        // Tag String has a one-byte length, so at most 255 bytes; LString uses an Int32 length.
        var len = valType == ValueType.String ? reader.ReadByte() : reader.ReadInt32();
        var bytes = reader.ReadBytes(len);

        return Encoding.Default.GetString(bytes);
      }


      string ReadWideString()
      {
        var len = reader.ReadInt32();

        // The length counts UTF-16 code units of two bytes each; for example, a length of 3 reads
        // 6 bytes.
        var bytes = reader.ReadBytes(len * 2);

        return Encoding.Unicode.GetString(bytes);
      }


      switch (valType)
      {
        case ValueType.Null:
        case ValueType.Nil:
          return null;

        case ValueType.Int8:
          return reader.ReadByte();

        case ValueType.Int16:
          return reader.ReadInt16();

        case ValueType.Int32:
          return reader.ReadInt32();

        case ValueType.Extended:
        case ValueType.Double:
          return reader.ReadDouble();

        case ValueType.String:
        case ValueType.LString:
          return ReadString();

        case ValueType.False:
        case ValueType.True:
          // These tags carry no payload; the tag alone gives the value.
          return valType == ValueType.True;

        case ValueType.WString:
          return ReadWideString();

        case ValueType.Single:
          return reader.ReadSingle();

        case ValueType.Currency:
        case ValueType.Int64:
          // Currency is returned as the raw 8-byte integer, the same way as Int64.
          return reader.ReadInt64();

        case ValueType.Date:
          // Stored as an OLE Automation date double.
          return DateTime.FromOADate(reader.ReadDouble());

        default:
          // Any other tag, such as List or Binary, is rejected.
          throw new Exception($"Invalid value type: {valType}");
      }

    }

    public static void WriteVariant(BinaryWriter writer, object value)
    {

      void WriteInteger(int number)
      {
        // Picks the smallest tag: 200 is written as Int8 in one byte, 300 and -1 as Int16, and
        // 70000 as Int32. Reading them back therefore yields a byte, short or int by magnitude,
        // not the original type.
        if (number >= 0 && number <= 255)
        {
          writer.Write((byte)ValueType.Int8);
          writer.Write((byte)number);
        }
        else if (number >= -32768 && number <= 32767)
        {
          writer.Write((byte)ValueType.Int16);
          writer.Write((short)number);
        }
        else
        {
          writer.Write((byte)ValueType.Int32);
          writer.Write(number);
        }
      }


      void WriteWideString(string str)
      {
        writer.Write((byte)ValueType.WString);
        // Writes the character count, which matches ReadWideString reading len*2 bytes of UTF-16.
        writer.Write(str.Length);
        var bytes = Encoding.Unicode.GetBytes(str);
        writer.Write(bytes);
      }


      switch (value)
      {
        case null:
          writer.Write((byte)ValueType.Null);
          break;

        case byte _:
        case short _:
        case int _:
          WriteInteger(Convert.ToInt32(value));
          break;

        case double d:
          // Doubles are tagged Extended but written as 8 bytes; ReadVariant reads Extended and
          // Double alike with ReadDouble.
          writer.Write((byte)ValueType.Extended);
          writer.Write(d);
          break;

        case string str:
          // Strings are always written as WString, never with the one-byte-length String tag.
          WriteWideString(str);
          break;

        case bool b:
          writer.Write(b ? (byte)ValueType.True : (byte)ValueType.False);
          break;

        case float f:
          writer.Write((byte)ValueType.Single);
          writer.Write(f);
          break;

        case long l:
          writer.Write((byte)ValueType.Int64);
          writer.Write(l);
          break;

        case DateTime dt:
          writer.Write((byte)ValueType.Date);
          writer.Write(dt.ToOADate());
          break;

        default:
          // Other types, such as decimal or char, are rejected.
          throw new Exception($"Invalid value type: {value.GetType()}");
      }

    }


    // ReSharper disable UnusedMember.Local
    private enum ValueType : byte
    {
      /// <summary>
      /// Tag bytes follow member order starting at 0 for Null, so inserting or reordering members
      /// changes the stored format.
      /// </summary>
      Null,
      List,
      Int8,
      Int16,
      Int32,
      Extended,
      String,
      Ident,
      False,
      True,
      Binary,
      Set,
      LString,
      Nil,
      Collection,
      Single,
      Currency,
      Date,
      WString,
      Int64,
      UTF8String,
      Double
    }
    // ReSharper restore UnusedMember.Local
  }

}
