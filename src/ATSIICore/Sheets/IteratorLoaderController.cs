using System;

namespace ATSIICore.Sheets
{
public class IteratorLoaderController
{
    private int             m_iIndexOfCurrent;      // the index of the current element
    private IModel m_iModelVisitor;

    #region Constructor, destructor and initialization method
    public IteratorLoaderController(IModel iModelVisitor)
    {
        ReInit(iModelVisitor);
    }

    protected IteratorLoaderController()
    {
    }

    /// <summary>
    /// Never read in this class before ReInit or a CheckIndexAndLoad has set it, so it starts at 0
    /// until the model is attached.
    /// </summary>
    private int IndexOfCurrent
    {
        get { return m_iIndexOfCurrent;}
        set { m_iIndexOfCurrent = value;}
    }

	/// <summary>
	/// Tries the newest element first; if the model has none, the index falls back to the start
	/// index without loading anything.
	/// </summary>
	public void ReInit(IModel iModelVisitor)
    {
        m_iModelVisitor = iModelVisitor;

        if (!LoadLast())
        {
            IndexOfCurrent = GetStartIndex();
        }
    }

    /// <summary>
    /// Reinitialize the iterator with the specified load number.
    /// </summary>
    /// <param name="iLoadNumber">semantically incremental, so in order to get an index, we must decrement by 1</param>
    public void ReInit(IModel iModelVisitor, int iLoadNumber)
    {
        m_iModelVisitor = iModelVisitor;

        // Load numbers are one-based, so load number 3 maps to index 2. An out-of-range number
        // throws instead of falling back like LoadElement does.
        if (!CheckIndexAndLoad(iLoadNumber - 1))
        {
            throw new ApplicationException(String.Format(ResourceBundleATSIICore.GetResourceBundle().GetString("Failed to load sheet number [{0}]."), iLoadNumber));
        }    
    }

    #endregion

    #region public methods for management of IteratorLoaderController
    public virtual int GetNumberOfElement()
    {
        return m_iModelVisitor.GetNumOfElement();
    }

    public virtual int GetCurrentIndex()
    {
        return IndexOfCurrent;
    }

    public virtual bool LoadLast()
    {
        return CheckIndexAndLoad(GetNumberOfElement()-1);
    } // LoadLast()

    /// <summary>
    /// Loads the first element in the iterator.
    /// </summary>
    /// <returns>True if the operation completed successfully, false otherwise.</returns>
    public bool LoadFirst()
    {
        return CheckIndexAndLoad(GetStartIndex());
    } // LoadFirst()

    public virtual bool IsEmpty()
    {
        return m_iModelVisitor.IsEmpty();
    }


    public virtual bool IsAnySideEmpty()
    {
        return m_iModelVisitor.IsAnySideEmpty();
    }

    /// <summary>
    /// Update the iterator after a new element has been created
    /// </summary>
    public void OnNewElement()
    {
        UpdateCurrentIndexToLastElement();
    }

    private void UpdateCurrentIndexToLastElement()
    {
        // With an empty model this sets the index to -1, which is valid only when the model has
        // imported sheets.
        IndexOfCurrent = GetNumberOfElement() - 1;
    }

    public virtual IIsEmptyObject GetCurrentElement()
    {
        if (IsValid(IndexOfCurrent))
        {
            return (IIsEmptyObject) m_iModelVisitor.GetElement(IndexOfCurrent);
        }
        else
            return null;
    }

    /// <summary>
    /// Delete last element in iterator
    /// </summary>
    /// <returns>True if delete successful, otherwise false</returns>
    public virtual bool DeleteLastElement()
    {
        // The index is moved to the newest element before deleting, so whatever element the user
        // was viewing is not the one removed.
        UpdateCurrentIndexToLastElement();
        return DeleteCurrentElement();
    }

    public virtual bool DeleteCurrentElement()
    {
        if (!IsValid(IndexOfCurrent))
        {
            throw new ApplicationException(String.Format("Invalid Current index [{0}].", IndexOfCurrent));
        }

        m_iModelVisitor.DeleteElement(IndexOfCurrent);

        // With nothing left and no imported element, a blank element is shown at index 0; with
        // imported data, index -1 stays reachable and the fallbacks below apply.
        if (GetNumberOfElement() == 0 && !m_iModelVisitor.HasImported())
        {
            IndexOfCurrent = 0;
            LoadEmptyElement();
            return true;
        } // if
        // Fallbacks run in order: the element before the deleted one, then whatever now sits at
        // the same index, then the first element. False only if none of them is valid.
        if (LoadPrevious())
        {
            return true;
        }
        else if (ReloadCurrent())
        {
            return true;
        } // if
        else if (LoadFirst())
        {
            return true;
        }
        return false;
    } // DeleteCurrentElement()

    /// <summary>
    /// Load an empty element into the iterator.
    /// </summary>
    public void LoadEmptyElement()
    {
        m_iModelVisitor.LoadEmptyElement();
    } // LoadEmptyElement()

    public bool LoadPrevious()
    {
        return CheckIndexAndLoad(IndexOfCurrent-1);
    }

    public bool LoadNext()
    {
        return CheckIndexAndLoad(IndexOfCurrent + 1);
    }

    /// <summary>
    /// iElement is one-based. Values below the first load number clamp to the first element, and
    /// values above the count clamp to the last. With 5 elements and no import, 0 loads index 0 and
    /// 9 loads index 4.
    /// </summary>
    public void LoadElement(int iElement)
    {
        if (iElement < GetStartIndex() + 1)
        {
            LoadFirst();
            return;
        }
        if (iElement > GetNumberOfElement())
        {
            LoadLast();
            return;
        }
        CheckIndexAndLoad(iElement - 1);    
    }

    /// <summary>
    /// Reload the current element.
    /// </summary>
    /// <returns>True if the load operation completed successfully, false otherwise.</returns>
    public virtual bool ReloadCurrent()
    {
        return CheckIndexAndLoad(IndexOfCurrent);
    } // ReloadCurrent()

        public bool HasNext()
    {
        return IsValid(IndexOfCurrent + 1);
    }

    public bool HasPrevious()
    {
        return IsValid(IndexOfCurrent - 1);
    }
    #endregion

    #region protected methods for management of IteratorLoaderController
    /// <summary>
    /// The index only moves when the target is valid, so a failed step leaves the current position
    /// as it was. It returns the model's Load result.
    /// </summary>
    protected bool CheckIndexAndLoad(int iIndex)
    {
        if (!IsValid(iIndex))
        {
            return false;
        }

        IndexOfCurrent = iIndex;
        return m_iModelVisitor.Load(IndexOfCurrent);
    }

    /// <summary>
    /// Index -1 addresses the imported element, which comes before the numbered elements
    /// 0..count-1.
    /// </summary>
    public virtual int GetStartIndex()
    {
        if(m_iModelVisitor.HasImported())
        {
            //When import all true color sheets, we will get at least one element.
            //0 will be the first element of the elements that are num.
            return -1; 
        }
        return 0; 
    }
    #endregion

    #region private methods for management of IteratorLoaderController
    /// <summary>
    /// The valid range is [start index, count). With no imported element and a count of 0, nothing
    /// is valid.
    /// </summary>
    protected bool IsValid(int iIndex)
    {
        return ((iIndex >= GetStartIndex()) && (iIndex < GetNumberOfElement()));
    }
    #endregion
} // IteratorLoaderController
}
