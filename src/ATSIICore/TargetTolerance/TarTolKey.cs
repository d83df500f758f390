namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// Names one target/tolerance of a job: the colour's unique name and the attribute.
	/// </summary>
	public class TarTolKey
	{
		private readonly string m_strColorName;
		private readonly EAttributeType m_eAttributeType;

		public TarTolKey(string strColorName, EAttributeType eAttributeType)
		{
			// The pair is fixed at construction, so the hash of a key never changes while it is
			// used in a dictionary.
			m_strColorName = strColorName;
			m_eAttributeType = eAttributeType;
		}

		public override bool Equals(object obj)
		{
			TarTolKey other = obj as TarTolKey;
			// Names are compared case-sensitively, and two null names count as equal.
			return other != null && other.m_strColorName == m_strColorName && other.m_eAttributeType == m_eAttributeType;
		}

		public override int GetHashCode()
		{
			// Keys that are equal get the same hash; a null name hashes as 0.
			return (m_strColorName == null ? 0 : m_strColorName.GetHashCode()) ^ (int)m_eAttributeType;
		}

		public override string ToString()
		{
			return m_strColorName + " " + m_eAttributeType;
		}
	}
}
