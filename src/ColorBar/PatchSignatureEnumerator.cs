using System;
using System.Collections;
using System.Collections.Generic;
using ATSIICore.Inks;

namespace ColorBar
{
    /// <summary>
    /// Goes through the patch signatures of colour bars (null bars are skipped), each distinct
    /// signature once, in bar and patch order. Patches that print no colour of the job are left
    /// out: unused and magic patches, and patches on an ink well that holds no ink.
    /// </summary>
    public class PatchSignatureEnumerator : IEnumerator
    {
        private readonly List<TPatchSignature> m_signatures = new List<TPatchSignature>();
        private int m_iIndex = -1;

        public PatchSignatureEnumerator(ColorBarDefinition[] colorBars, InkWellsInterface inkWells)
        {
            foreach (ColorBarDefinition colorBar in colorBars)
            {
                if (colorBar == null)
                {
                    continue;
                }
                foreach (Patch patch in colorBar.GetPatches())
                {
                    TPatchSignature tps = patch.GetTPatchSignature();
                    if (tps.PatchType == EPatchType.NOT_USED || tps.PatchType == EPatchType.MAGIC
                        || !HasInks(patch, inkWells) || m_signatures.Contains(tps))
                    {
                        continue;
                    }
                    m_signatures.Add(tps);
                }
            }
        }

        /// <summary>
        /// Every well the patch prints (numbered from the side's first well) holds an ink.
        /// </summary>
        private static bool HasInks(Patch patch, InkWellsInterface inkWells)
        {
            foreach (int iInkWell in patch.GetInkWells())
            {
                if (inkWells.GetInk(inkWells.StartLocation + iInkWell - 1) == null)
                {
                    return false;
                }
            }
            return true;
        }

        public object Current
        {
            get { return m_signatures[m_iIndex]; }
        }

        public bool MoveNext()
        {
            return ++m_iIndex < m_signatures.Count;
        }

        public void Reset()
        {
            m_iIndex = -1;
        }
    }
}
