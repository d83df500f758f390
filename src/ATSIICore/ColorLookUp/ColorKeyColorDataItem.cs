using System;

namespace ATSIICore.ColorLookUp
{
	/// <summary>
	/// Summary description for ColorKeyColorDataItem.
	/// </summary>
	public class ColorKeyColorDataItem
	{
		private ColorKey m_ck;
		private ColorData m_cd;

		/// <summary>
		/// The data to compare against; never null, because the constructor refuses null.
		/// </summary>
		public ColorData ColorData
		{
			get
			{
				return m_cd;
			}
		}

		public ColorKey ColorKey
		{
			get
			{
				return m_ck;
			}
		}

		/// <summary>
		/// The key may be null, but Equals then throws when it calls ColorKey.Equals.
		/// </summary>
		public ColorKeyColorDataItem(ColorKey ck, ColorData cd)
		{
			if (cd == null)
				throw new System.ArgumentNullException("cd");
			m_ck = ck;
			m_cd = cd;
		}

		/// <summary>
		/// The colour data's hash: equal items hold equal colour data.
		/// </summary>
		public override int GetHashCode()
		{
			return m_cd.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			ColorKeyColorDataItem item = obj as ColorKeyColorDataItem;
			if (item == null)
				return false;
			if (!ColorKey.Equals(item.ColorKey))
				return false;

			if (!ColorData.Equals(item.ColorData))
				return false;
			return true;;
		}

	}
}
