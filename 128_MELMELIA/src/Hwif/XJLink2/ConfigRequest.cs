namespace MELMELIA.Hwif.XJLink2
{
  /// <summary>
  /// Async request for a configuration operation.
  /// </summary>
  internal class ConfigRequest : AsyncRequest
  {
    /// <summary>
    /// Every constructor calls Start once and OnComplete calls Finish, pairing each request with
    /// one count on the counter.
    /// </summary>
    ConfigCompletionCounter m_counter;

    public override bool RequiresInOrderCompletion
    {
      get
      {
        // Always require in order completion
        return true;
      }
    }

    /// <summary>
    /// Constructor. Uses dataset for I/O.
    /// </summary>
    /// <param name="counter">Completion counter.</param>
    /// <param name="dataset">Dataset for I/O.</param>
    /// <param name="disposeOnComplete">If true, automatically dispose of the request when processing is complete.</param>
    public ConfigRequest(ConfigCompletionCounter counter, DataSet dataset, bool disposeOnComplete)
      : base(disposeOnComplete, true)
    {
      m_counter = counter;

      // Dataset is set before Start, so a failed assignment never starts the counter; on any
      // failure the request is disposed and the exception rethrown.
      try
      {
        Dataset = dataset;
        m_counter.Start();
      }
      catch
      {
        Dispose();
        throw;
      }
    }

    /// <summary>
    /// Constructor. Uses dataset for I/O. Automatically disposes of itself on completion.
    /// </summary>
    /// <param name="counter">Completion counter.</param>
    /// <param name="dataset">Dataset for I/O.</param>
    public ConfigRequest(ConfigCompletionCounter counter, DataSet dataset)
      : base(true, true)
    {
      m_counter = counter;

      try
      {
        Dataset = dataset;
        m_counter.Start();
      }
      catch
      {
        Dispose();
        throw;
      }
    }

    /// <summary>
    /// Constructor. Doesn't use dataset for I/O. Automatically disposes of itself on completion.
    /// </summary>
    /// <param name="counter">Completion counter.</param>
    public ConfigRequest(ConfigCompletionCounter counter)
      : base(true, true)
    {
      m_counter = counter;

      try
      {
        m_counter.Start();
      }
      catch
      {
        Dispose();
        throw;
      }
    }

    protected override void OnComplete()
    {
      m_counter.Finish();
    }
  }
}
