/*
 * Base form element with an index and empty virtual hooks for initializing, working on data or
 * lists, and clearing, which subclasses override as needed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI_Script {
	public class UI_Form : UI_Element, IForm, IElement	{
		public int IDX;

		public virtual void Init(object sender) {}
		public virtual void Init<Type>(Type sender) {}
		public virtual void Work(object sender) {}
		public virtual void Work<Type , Form>(IList<Type> sender) where Form : Component {}
		public virtual void Clear() {}
	}
}
