/*
 * Holds the external action strings as items, with a one-entry defaultCfg array.
 */
using System;

namespace g4gui.Config
{
  public class ExternalActions
  {
    public String[] items { get; set; }

    public String[] defaultCfg = new String[] { "" };

  }
}
