/*
 * Dispose releases every field marked with UsingAttribute, found across the whole class hierarchy,
 * and then calls the overridable Dispose(bool). The disposed flag is set first, so disposal runs
 * at most once, and the finalizer calls only Dispose(false).
 */
namespace Melnotro.BOM
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Collections.Generic;
	using System.Linq;

	public abstract class Disposable : IDisposable
	{
		[AttributeUsage(AttributeTargets.Field)]
		public class UsingAttribute : Attribute
		{
			public UsingAttribute()
			{
			}
		}

		private bool disposed;

		~Disposable()
		{
			if (!disposed)
			{
				disposed = true;
				Dispose(false);
			}
		}

		public static
		void DisposeFields(object obj)
		{
			foreach (var field in GetAllFields(obj.GetType(), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public))
			{
				if (Attribute.IsDefined(field, typeof(UsingAttribute)))
				{
					var item = field.GetValue(obj);
					if (item != null)
					{
						// A marked value that is neither IDisposable nor a COM object is left
						// alone.
						if (item is IDisposable)
						{
							(item as IDisposable).Dispose();
						}
						else if (item.GetType().IsCOMObject)
						{
							Marshal.ReleaseComObject(item);
						}
					}
				}
			}
		}

		private static
		IEnumerable<FieldInfo> GetAllFields(Type type, BindingFlags flags)
		{
			if (type == null)
			{
				return Enumerable.Empty<FieldInfo>();
			}

			// DeclaredOnly plus recursion over BaseType also collects the private fields of base
			// classes, which GetFields on the derived type alone does not return.
			return type.GetFields(flags | BindingFlags.DeclaredOnly).Concat(GetAllFields(type.BaseType, flags));
		}

		public void Dispose()
		{
			if (!disposed)
			{
				disposed = true;
				// Marked fields are released before Dispose(true), so an override finds them
				// already disposed.
				DisposeFields(this);
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		protected
		virtual void Dispose(bool disposing)
		{
		}
	}
}
