using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using MELMELIA.PinMap.Sequences; 

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
  public partial class PinmapSelectSubchain : Form
  {
    /// <summary>
    /// Keyed by subchain name; a value may be null, which the loop check treats as a reset with no
    /// steps.
    /// </summary>
    private readonly IReadOnlyDictionary<string, Sequence> m_subchainResets;
    private readonly IEnumerable<Subchain> m_subchains;
    private readonly Sequence m_currentSequence;
    private string m_currentSequenceSubchain;

    public Subchain SubchainToAdd => m_comboBoxSubchains.SelectedIndex == -1
                                         ? null
                                         : m_comboBoxSubchains.SelectedItem as Subchain;


    public PinmapSelectSubchain(IEnumerable<Subchain> subchains, IReadOnlyDictionary<string, Sequence> subchainResets, Sequence currentSequence)
    {
      this.InitializeComponent();
      this.m_subchainResets = subchainResets;
      this.m_subchains = subchains;
      this.m_currentSequence = currentSequence;
      this.m_comboBoxSubchains.Items.AddRange(subchains.ToArray());
      // OK stays disabled until a subchain is selected.
      this.m_buttonOK.Enabled = false;
    }

    /// <summary>
    /// Selects the first item whose Name matches; no match clears the selection, which disables OK.
    /// </summary>
    public void SetSubchain(string subchain)
    {
      int count = 0;
      foreach(Subchain sc in this.m_comboBoxSubchains.Items)
      {
        if(sc.Name == subchain)
        {
          m_comboBoxSubchains.SelectedIndex = count;
          return;
        }
        count++;
      }
      this.m_comboBoxSubchains.SelectedIndex = -1;
    }

    private void comboBoxSubchains_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.m_buttonOK.Enabled = this.m_comboBoxSubchains.SelectedIndex != -1;
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      // Must run first, because it sets m_currentSequenceSubchain, which the loop check compares
      // against.
      this.CheckForProjectErrors();

      // Non-null only when the current sequence is the reset of exactly one existing subchain.
      if(this.m_currentSequenceSubchain != null)
      {
        this.CheckForSubchainRecursive(this.SubchainToAdd.Name);
      }
    }

    private void CheckForProjectErrors()
    {
      /*
       * At this stage we are allowing Select Subchain steps to be added in project errors 
       * (see summary comment in class SelectSubChainProgram).  But we can't allow steps to
       * be added in one very specific error case - where some Subchains share the same
       * reset sequence.   
       */

      try
      {
        // If there are two or more Subchains that share the same reset sequence, will fail here
        var containingSubchainName = this.m_subchainResets.Where(kvp => kvp.Value == this.m_currentSequence).Select(kvp => kvp.Key).SingleOrDefault();
        // Single throws when no subchain or several subchains have this name, and the catch
        // reports that.
        m_currentSequenceSubchain = containingSubchainName == null ? null : m_subchains.Where(s => s.Name == containingSubchainName).Select(s => s.Name).Single();
      }
      catch(InvalidOperationException)
      {
        // We have reset sequence assigned to more than one Subchain
        DialogBoxHelper.Show(() => MessageBox.Show(
                               "Cannot add a Select Subchain step while any of the following errors exist in the project:\r\n- Two or more subchains share the same reset sequence\r\n- Two or more subchains share the same name\r\n- A sequence is assigned to a subchain that no longer exists",
                               "Add Select Subchain Failure",
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error));

        // Overrides the OK button's DialogResult so the dialog stays open.
        this.DialogResult = DialogResult.None;
        m_currentSequenceSubchain = null; // Will stop test in buttonOK_Click()
      }
    }

    /// <summary>
    /// Follows Select Subchain steps through the reset sequences, depth first. Returns false if any
    /// path reaches the subchain owning the current sequence.
    /// </summary>
    private bool CheckForSubchainRecursive(string subchain)
    {
      // This check is only applicable when the sequence containing the Select Subchain step is a
      // reset sequence.
      if(subchain == this.m_currentSequenceSubchain)
      {
        DialogBoxHelper.Show(() => MessageBox.Show(
                               "Cannot select subchain. Will cause an infinite code loop",
                               "Add Select Subchain Failure",
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error));
        // Keeps the dialog open so another subchain can be picked.
        this.DialogResult = DialogResult.None;
        return false;
      }

      // A subchain with no reset entry ends this branch.
      if(this.m_subchainResets.ContainsKey(subchain))
      {
        Sequence seq = m_subchainResets[subchain];
        if(seq != null)
        {
          foreach(ISequenceStep step in seq)
          {
            if(step is SequenceSelectSubchain && !this.CheckForSubchainRecursive((step as SequenceSelectSubchain).Subchain))
            {
              return false;
            }
          }
        }
      }
      return true;
    }

  }
}
