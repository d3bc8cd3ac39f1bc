/*
 * Keeps a list of installed printer names, read from the print library's Printers collection,
 * beside a name-to-port map that is filled in the same pass.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Seagull.BarTender.Print;

namespace PrintStation.Support
{
  public class PrinterNameList : List<string>
  {
    Dictionary<string, string> _portMap = new Dictionary<string, string>();

    public PrinterNameList()
    {
      Refresh();
    }

    public string GetPort(string printerName)
    {
      try
      {
        // A name that is not in the map, including null, makes the indexer throw, and the caller
        // gets an empty string instead.
        return _portMap[printerName];
      }
      catch
      {
        return "";
      }
    }

    public void Refresh()
    {
      try
      {
        // Both collections are cleared first so that calling Refresh again rebuilds them rather
        // than adding to them.
        Clear();
        _portMap.Clear();
        Printers printers = new Printers();
        foreach (Printer printer in printers)
        {
          Add(printer.PrinterName);
          // A duplicate printer name makes this Add throw, which ends the loop and leaves both
          // collections filled only up to that printer.
          _portMap.Add(printer.PrinterName, printer.Port);
        }
      }
      catch (Exception)
      {
        // do nothing
      }
    }
  }
}
