using System;

namespace EventSystem.Configuration
{
	/// <summary>
	/// One criteria of an event filter: the router's &lt;Criteria Field Condition&gt;&lt;Value&gt;, the
	/// value being a comma separated list.
	/// </summary>
	public class FilterItem
	{
		public enum FilterCondition
		{
			Equals,
			NotEquals
		}

		private string _field = "";
		private FilterCondition _condition = FilterCondition.Equals;
		private string _value = "";

		public string Field
		{
			get { return _field; }
			set { _field = value; }
		}

		public FilterCondition Condition
		{
			get { return _condition; }
			set { _condition = value; }
		}

		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}
