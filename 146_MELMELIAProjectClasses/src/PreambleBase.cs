using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
	/// <summary>
	/// Base class for a project file preamble. Preambles reference all the design data files (normally .xjdes) for a component or units and specify component attributes and arguments
	/// </summary>
	public abstract class PreambleBase : INote, IDisposable, IErrorAndWarningObservable, IIoRoot, IProjectFile
	{
		readonly List<Error> m_errors = new List<Error>();
		readonly StringKeyList<MelmeliaFile> m_includes = new StringKeyList<MelmeliaFile>(StringComparer.OrdinalIgnoreCase);
		private MelmeliaFile m_file;
		string m_note = "";
		protected ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
		readonly HashSet<CompatVersionInfo<XJEaseCompatVersion>> m_xjeaseCompatFeatures = new HashSet<CompatVersionInfo<XJEaseCompatVersion>>();
		private bool m_isDisposed;

		/// <summary>
		/// Name has a virtual setter, so an override in a derived class runs here, before that
		/// class's own constructor body.
		/// </summary>
		[SuppressMessage( "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors" )]
		internal PreambleBase( IIoContext ioc, MelmeliaFile file )
		{
			Io = ioc;
			FileName = file ?? throw new ArgumentNullException( nameof(file) );

			this.Code = string.Empty;
			this.CodeStartLineNumber = 1;
			this.CodeErrors = new ErrorCollection();
			this.Name = string.Empty;

			// This seeds the compat set with Base, so XJEaseCompatVersion (a Max over the set)
			// always has at least one entry to read.
			ResetXJEaseCompatVersion();
		}
									
		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Disposing only switches AutoAdd off, so later error clearing no longer touches
		/// observers. The flag is set even when disposing is false.
		/// </summary>
		protected virtual void Dispose( bool disposing )
		{
			if (!this.m_isDisposed && disposing)
			{
				this.AutoAdd = false;
			}
			this.m_isDisposed = true;
		}
		#endregion //IDisposable Members

		#region File-relatedness	

		/// <exception cref="System.ArgumentNullException">If the <paramref name="value"/> argument is null.</exception>
		public MelmeliaFile FileName
		{
			get { return m_file; }
			protected set { m_file = value ?? throw new System.ArgumentNullException(); }
		}

		public IIoContext Io { get; set; }

		public virtual string Name { get; set; }
		
		public string Author { get; set; }

		#endregion File-relatedness

		#region Errors

		/// <summary>
		/// All important errors are guaranteed to have been reported at this stage, either here or in
		/// construction of the Required and Excludes lists (and any downstream data structures).
		/// If this is true, the preamble is guaranteed not to execute correctly, and the Preamble object may
		/// have a different status (e.g. some fields may be set to "null")
		/// </summary>
		public bool ParseFailed { get; private set; }

		/// <summary>
		/// If true, include files are scanned when they are added or removed via the interface methods (AddIncludeFile etc).
		/// Do not mess with the list of errors explicitly if you use this flag, or you'll break the file scanning
		/// </summary>
		public bool AutoAdd { get; set; }

		public ReadOnlyCollection<Error> PreambleErrors
		{
			get { return m_errors.AsReadOnly(); }
		}
		
		/// <summary>
		/// Register an error. Sets "ParseFailed" in the object, indicating parsethat the preamble will not function correcly in MELMELIA.
		/// This means, amongst other things, that the Preamble object's fields may have been set to null or otherwise invalidated,
		/// so always check "ParseFailed" before using a preamble object.
		/// </summary>
		public virtual void AddHardError( Error e )
		{
			m_errors.Add( e );
			this.ParseFailed = true;
		}

		/// <summary>
		/// Register a number of errors. Sets "ParseFailed" in the objects, indicating that the preamble will not function correcly in MELMELIA.
		/// This means, amongst other things, that the Preamble object's fields may have been set to null or otherwise invalidated,
		/// so always check "ParseFailed" before using a preamble object.
		/// </summary>
		public virtual void AddHardErrors( IEnumerable<Error> errors )
		{
			m_errors.AddRange( errors );
			this.ParseFailed = true;
		}

		/// <summary>
		/// Register an error. Does not set "ParseFailed" in the object, so whether the problem is fatal depends on context.
		/// if in doubt, use AddHardError, which sets ParseFailed.
		/// </summary>
		public virtual void AddSoftError( Error e )
		{
			m_errors.Add( e );
		}

		/// <summary>
		/// Register a number of errors. Does not set "ParseFailed" in the object, so whether the problem is fatal depends on context.
		/// if in doubt, use AddHardError, which sets ParseFailed.
		/// </summary>
		public virtual void AddSoftErrors( IEnumerable<Error> errors )
		{
			m_errors.AddRange( errors );
		}

		/// <summary>
		/// <para>Remove Errors and Observers.</para>
		/// <para>Errors will only be removed if they are currently in the Observer. This is only the case if AutoAdd is set to True</para>
		/// </summary>
		public void ClearErrors()
		{
			// Observers are unhooked from the current list first. Clearing m_errors first would
			// leave those errors held by the observers.
			RemoveErrors();
			m_errors.Clear();
			this.ParseFailed = false;
		}

		/// <summary>
		/// Removes Errors from the Observer
		/// </summary>
		public void RemoveErrors()
		{
			if (this.AutoAdd)
			{
				foreach (var e in m_errors)
				{
					m_observers.RemoveError( e );
				}
			}
		}

		public void ClearErrors( ErrorCategory category )
		{
			// Walks backwards so that RemoveAt does not shift entries not yet visited.
			for (int i = m_errors.Count - 1; i >= 0; i--)
			{
				var e = m_errors[i];
				if (e.Category == category)
				{
					if (this.AutoAdd)
					{
						m_observers.RemoveError( e );
					}

					m_errors.RemoveAt( i );
				}
			}
		}
		#endregion

		#region Design Code

		public string Code { get; set; }

		/// <summary>
		/// Where does the code start in its host file?
		/// To be set in the derived class - very specific (e.g. ComponentFile: Code field is on the <Code> node's Value attribute)
		/// </summary>
		public int CodeStartLineNumber { get; set; }

		#endregion

		#region Code-related Errors
		/// <summary>
		/// <para>This is a collection of parsing errors (or messages saying that we cannot parse it) in the .XJdes file(s)</para>
		/// </summary>
		public ErrorCollection CodeErrors { get; }
		#endregion //Code-related Data

		#region Include Files

		public event Action<MelmeliaFile> IncludeFileAdded;
		public event Action<MelmeliaFile> IncludeFileRemoved;
		public event EventHandler IncludeFileReordered;

		protected virtual void OnIncludeFileAdded(MelmeliaFile file)
		{
			this.IncludeFileAdded?.Invoke(file);
		}

		protected virtual void OnIncludeFileRemoved(MelmeliaFile file)
		{
			this.IncludeFileRemoved?.Invoke(file);
		}

		protected virtual void OnIncludeFileReordered(object sender, EventArgs e)
		{
			this.IncludeFileReordered?.Invoke(sender, e);
		}

		public ReadOnlyStringKeyList<MelmeliaFile> IncludeFiles => m_includes.AsReadOnly();

		public virtual int AddIncludeFile( MelmeliaFile file )
		{
			if (m_includes.Contains( file ))
			{
				// A duplicate returns -1 and raises no IncludeFileAdded event.
				return -1;
			}

			m_includes.Add( file );
			OnIncludeFileAdded( file );

			// This is the index of the file just appended.
			return m_includes.Count - 1;
		}

		public void AddIncludeFile( string filename )
		{
			AddIncludeFile( CreateIncludeFilename( filename ) );
		}

		public void AddIncludeFiles( IEnumerable<MelmeliaFile> files )
		{
			foreach (MelmeliaFile file in files)
			{
				AddIncludeFile( file );
			}
		}

		public void AddIncludeFiles( IEnumerable<string> files )
		{
			foreach (string file in files)
			{
				AddIncludeFile( file );
			}
		}

		public bool InsertIncludeFile( int index, MelmeliaFile file )
		{
			if (m_includes.Contains( file ))
			{
				return false;
			}

			// Any exception is reported as false. That covers a bad index and also an exception
			// from an IncludeFileAdded handler.
			try
			{
				m_includes.Insert( index, file );
				OnIncludeFileAdded( file );
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool InsertIncludeFile( int index, string filename )
		{
			return InsertIncludeFile( index, CreateIncludeFilename( filename ) );
		}

		public bool RemoveIncludeFile( MelmeliaFile file )
		{
			if (!m_includes.Contains( file ))
			{
				return false;
			}

			m_includes.Remove( file );
			OnIncludeFileRemoved( file );
			return true;
		}

		public bool RemoveIncludeFiles( IEnumerable<MelmeliaFile> files )
		{
			// ToList makes every removal run. All on its own would stop at the first false.
			var results = files.Select( f => RemoveIncludeFile( f ) ).ToList();
			return results.All( r => r );
		}

		public void ReOrderIncludeFiles( List<int> indices )
		{
			m_includes.ReOrder( indices );
			OnIncludeFileReordered(null, EventArgs.Empty);
		}

		public void ClearIncludeFiles()
		{
			// IncludeFileRemoved handlers run before the clear, so they still see every file in
			// IncludeFiles.
			foreach (MelmeliaFile file in m_includes)
			{
				OnIncludeFileRemoved( file );
			}

			m_includes.Clear();
		}

		MelmeliaFile CreateIncludeFilename( string filename )
		{
			// Files ending in .xjmodule become Module files, and every other file becomes a Design
			// file.
			var type = PathUtils.HasExtension( filename, ".xjmodule" ) ? MelmeliaFileType.Module : MelmeliaFileType.Design;

			return Io.CreateFile( filename, type );
		}
		#endregion //Include Files

		#region XJEase Compatibility

		public void ResetXJEaseCompatVersion()
		{
			m_xjeaseCompatFeatures.Clear();
			AddXJEaseCompatVersion( new CompatVersionInfo<XJEaseCompatVersion>( XJEaseCompatVersion.Base ) );
		}

		public void AddXJEaseCompatVersion( CompatVersionInfo<XJEaseCompatVersion> info )
		{
			m_xjeaseCompatFeatures.Add( info );
		}

		/// <summary>
		/// Returns a new list on each call, so changing it does not alter the set.
		/// </summary>
		public List<CompatVersionInfo<XJEaseCompatVersion>> XJEaseCompatVersionInfoList => m_xjeaseCompatFeatures.ToList();

		/// <summary>
		/// The highest version among the registered entries. The set is never empty, because
		/// ResetXJEaseCompatVersion always re-adds Base.
		/// </summary>
		public XJEaseCompatVersion XJEaseCompatVersion => XJEaseCompatVersionInfoList.Max( x => x.CompatVersion );		
		#endregion

		#region Suggested Files
		// A list of suggested file names which the user should add to the includes list, e.g. because
		// they were named by XJEase, but we can't parse them or guarantee they exist. For our use only.

		public IList<string> SuggestedFiles { get; } = new List<string>();

		public void InvalidateSuggestedFiles()
		{
			SuggestedFiles.Clear();
		}

		private void NoteSuggestedFile( string fileName )
		{
			SuggestedFiles.Add( fileName );
		}

		public void NoteSuggestedFiles( IEnumerable<string> fileNames )
		{
			foreach (string fileName in fileNames)
			{
				NoteSuggestedFile( fileName );
			}
		}
		#endregion //Suggested Files

		#region Notes
		public string Note
		{
			get { return m_note; }
			set { m_note = Guard.AgainstNull( value, "value" ); }
		}
		#endregion

		#region abstract
		public bool DeepEquals( PreambleBase other )
		{
			if (other == null)
			{
				return false;
			}

			// FileName cannot be null, since both the constructor and the setter reject null.
			if (!this.FileName.Equals( other.FileName ))
			{
				return false;
			}

			if (this.Author != other.Author)
			{
				return false;
			}

			if (this.Name != other.Name)
			{
				return false;
			}

			if (this.Code != other.Code)
			{
				return false;
			}

			//Includes
			if (m_includes.Count != other.m_includes.Count)
			{
				return false;
			}

			for (int i = 0; i < m_includes.Count; i++)
			{
				if (!m_includes[i].Equals( other.m_includes[i] ))
				{
					return false;
				}
			}

			return true;
		}
		
		#endregion

		/// <summary>
		/// Uses only FileName, which DeepEquals also requires to match.
		/// </summary>
		public override int GetHashCode()
		{
			return this.FileName.GetHashCode();
		}

		public abstract void Accept( ProjectFileVisitor visitor );

		/// <summary>
		/// Attach an error/warning observer to this object.
		/// </summary>
		/// <param name="observer"></param>
		/// <exception cref="System.ArgumentNullException">If the <paramref name="observer"/> argument is null.</exception>
		public virtual bool Attach( IErrorAndWarningObserver observer )
		{
			// Returns false for an observer that is already attached, without replaying errors to
			// it.
			if (m_observers.Add( observer ))
			{
				// CodeErrors gets the observer whatever AutoAdd is. Preamble errors are replayed
				// only under AutoAdd, which matches RemoveErrors unhooking them only under
				// AutoAdd.
				this.CodeErrors.Attach( observer );

				if (!this.AutoAdd)
				{
					return true;
				}

				foreach (var e in this.PreambleErrors)
				{
					observer.AddError( e );
				}

				return true;
			}

			return false;
		}
	}//class PreambleBase
}
