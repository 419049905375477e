/*
 * Holds auto-assignment state for one icon: search terms taken from its application name, the
 * candidate matches gathered for it, and best and selected picks that start null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Iconifier
{
	public class AutoAssignIconInfo
	{
		public Icon Icon
		{
			get;
			private set;
		}

		public StringCollection SearchTerms
		{
			get;
			private set;
		}

		public List<AutoAssignMatchInfo> MatchingIcons
		{
			get;
			private set;
		}

		public AutoAssignMatchInfo BestMatch
		{
			get;
			set;
		}

		public AutoAssignMatchInfo SelectedMatch
		{
			get;
			set;
		}

		public AutoAssignIconInfo(Icon icon)
		{
			Icon = icon;
			MatchingIcons = new List<AutoAssignMatchInfo>();
			BestMatch = null;
			SelectedMatch = null;
			SearchTerms = new StringCollection();
			// The name is lowercased and split on single spaces, so "Paint Shop" gives the terms
			// "paint" and "shop".
			SearchTerms.AddRange(Icon.Application.ToLower().Split(' '));
		}

		public override string ToString()
		{
			return Icon.ToString();
		}
	}
}
