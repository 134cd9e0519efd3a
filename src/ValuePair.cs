/*
 * Pairs a display name with an integer; ToString returns the name, so lists showing items as text
 * show it.
 */
namespace RalriLio.Office.WordAddin
{
	public class ValuePair
	{
		private string _Name;
		private int _Value;

		public ValuePair(string Name, int Value)
		{
			_Name = Name;
			_Value = Value;
		}

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		public int Value
		{
			get { return _Value; }
			set { _Value = value; }
		}

		public override string ToString()
		{
			return _Name;
		}
	}
}
