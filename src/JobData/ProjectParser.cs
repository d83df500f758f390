/*
 * Pulls the press name, color bar names, paper color keys and ink color keys out of a Project.
 * Each getter reads the project's fields on every call and skips entries whose name is null, so
 * the arrays it returns hold only the names that are set.
 */
using System.Collections;
using ATSIICore;

namespace JobData
{
    public class ProjectParser
    {
        private Project m_jt;

        public ProjectParser(Project jt)
        {
            if(jt==null)
                throw new System.ArgumentNullException("jt");
            
            m_jt=jt;
        }

        public string GetPressName()
        {
            return m_jt.StrPress;
        }

        /// <summary>
        /// Order is front bottom, front top, back bottom, back top. Nulls are dropped, so an array
        /// position does not tell which bar it is: with only front top and back top set, the result
        /// is {frontTop, backTop}.
        /// </summary>
        public string[] GetColorBarNames()
        {
            ArrayList al=new ArrayList();
            if (m_jt.StrColorBarFrontBottom!=null)
            {
                al.Add(m_jt.StrColorBarFrontBottom);
            }
            if (m_jt.StrColorBarFrontTop!=null)
            {
                al.Add(m_jt.StrColorBarFrontTop);
            }
            if (m_jt.StrColorBarBackBottom!=null)
            {
                al.Add(m_jt.StrColorBarBackBottom);
            }
            if (m_jt.StrColorBarBackTop!=null)
            {
                al.Add(m_jt.StrColorBarBackTop);
            }

            return (string[])(al.ToArray(typeof(string)));
        }

        /// <summary>
        /// Only the color name is checked for null; the library name goes into ColorKey as it is.
        /// The front paper comes first, then the back paper.
        /// </summary>
        public ColorKey[] GetPaperNames()
        {
            ArrayList al=new ArrayList();
            if (m_jt.StrPaperReflColName!=null)
            {
                al.Add(new ColorKey(m_jt.StrPaperReflColName, m_jt.StrPaperReflLibName));
            }
            if (m_jt.StrBackPaperReflColName!=null)
            {
                al.Add(new ColorKey(m_jt.StrBackPaperReflColName, m_jt.StrBackPaperReflLibName));
            }
            return (ColorKey[])al.ToArray(typeof(ColorKey));
        }

        /// <summary>
        /// The library arrays are read at the same index as the name arrays, so each must be at
        /// least as long as its name array. Null names are skipped, so the position of a key in the
        /// result can differ from its index in the project arrays.
        /// </summary>
        public ColorKey[] GetColorNames()
        {
            ArrayList al=new ArrayList();
            for (int i = 0; i < m_jt.ArrStrFrontInkColorNames.Length; i++)
			{
                if (m_jt.ArrStrFrontInkColorNames[i] != null)
                {
                    al.Add(new ColorKey(m_jt.ArrStrFrontInkColorNames[i], m_jt.ArrStrFrontColorLibraryNames[i]));
                }
			}
            for (int i = 0; i < m_jt.ArrStrBackInkColorNames.Length; i++)
            {
                if (m_jt.ArrStrBackInkColorNames[i] != null)
                {
                    al.Add(new ColorKey(m_jt.ArrStrBackInkColorNames[i], m_jt.ArrStrBackColorLibraryNames[i]));
                }
            }
            return (ColorKey[])al.ToArray(typeof(ColorKey));
        }
    }
}
