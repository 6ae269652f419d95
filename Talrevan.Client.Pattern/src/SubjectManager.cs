/*
 * Keeps one process-wide registry of ISubject instances, built from the children of an add-in tree
 * node, and hands them out by type. GetSubject resolves a type to the first registered subject
 * that implements or derives from it and caches that answer per requested type. It also runs
 * InitializeData once per subject on first retrieval. InitializeSubjectsSubsystem registers the
 * subjects and calls InitializeSubject on them.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Talrevan.Client.Core.AddIns;

namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// SubjectManager 的摘要说明。
	/// </summary>
	public sealed class SubjectManager
	{
		/// <summary>
		/// Single shared instance; the private constructor keeps other code from creating more.
		/// </summary>
		public static readonly SubjectManager Subjects = new SubjectManager();
		
		private SubjectManager(){}
		
		ArrayList subjectList	       = new ArrayList();
		
		Hashtable subjectsHashtable    = new Hashtable();

		public void InitializeSubjectsSubsystem(string subjectsPath)
		{
			// ToArray(typeof(ISubject)) throws InvalidCastException if a built child is not an
			// ISubject. InitializeSubject then runs on every registered subject, including any
			// added earlier through AddSubject.
			this.AddSubjects((ISubject[])AddInTreeSingleton.AddInTree.GetTreeNode(subjectsPath).BuildChildItems(this).ToArray(typeof(ISubject)));
			foreach(ISubject subject in subjectList)
				subject.InitializeSubject();
		}
		
		public void UnloadAllSubjects()
		{
			foreach(ISubject subject in subjectList)
				subject.UnloadSubject();
		}
		
		public void AddSubject(ISubject subject)
		{
			this.subjectList.Add(subject);
		}
		
		public void AddSubjects(ISubject[] subjects)
		{
			foreach(ISubject subject in subjects)
				this.AddSubject(subject);
		}

		/// <summary>
		/// Matches if type is one of the subject's interfaces, its own class, or a base class below
		/// object.
		/// </summary>
		private bool IsInstanceOfType(Type type, ISubject subject)
		{
			Type tempType = subject.GetType();
			foreach(Type tempInterface in tempType.GetInterfaces())
			{
				if(tempInterface == type)
					return true;
			}		
			while(tempType != typeof(object))
			{
				if(type == tempType)
					return true;
				else
					tempType = tempType.BaseType;
			}
			return false;
		}

		public ISubject GetSubject(Type subjectType)
		{
			// The cache is keyed by the requested type rather than the subject's own type, so
			// several types can map to the same subject.
			ISubject subject = (ISubject)this.subjectsHashtable[subjectType];
			if(subject != null)
			{
				if(!subject.IsInitialized)
				{
					subject.InitializeData();
					subject.IsInitialized = true;
				}
				return subject;
			}
			
			// The first match in registration order wins. A failed lookup returns null and is not
			// cached.
			foreach(ISubject tempSubject in subjectList)
			{				
				if(IsInstanceOfType(subjectType,tempSubject))
				{
					this.subjectsHashtable[subjectType] = tempSubject;
					if(!tempSubject.IsInitialized)
					{
						tempSubject.InitializeData();
						tempSubject.IsInitialized = true;
					}
					return tempSubject;
				}
			}
			return null;
		}
	}
}
