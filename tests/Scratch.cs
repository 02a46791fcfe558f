using System; using System.Linq; using System.Windows.Forms; using System.Reflection;
namespace cwUDTTree.Tests {
public class ScratchTest {
  [Xunit.Fact] public void Exp() {
    using (var host = new TreeHost()) {
      Console.WriteLine("EVENTS0:" + string.Join("|", host.Events));
      var r1 = host.Node("Components", "RES_0603", "R1");
      host.Select(r1);
      Console.WriteLine("sel:" + host.Revisions.nSelectedItems + " " + host.Revisions.selectedItems[0].nodeType);
      Console.WriteLine("open:" + host.OpenMenu());
      foreach (var n in new[]{"mnuFilterOut","mnuAssociate","mnuBuildinCAD","mnuAcceptChange","mnuEditRefDesignator"}) { var m = host.Menu(n); Console.WriteLine(n + " vis=" + m.Visible + " avail=" + m.Available + " en=" + m.Enabled); }
      host.Field<ContextMenuStrip>("contextMenuStrip1").Close(); TreeHost.Pump();
      foreach (var n in new[]{"mnuFilterOut","mnuAcceptChange"}) { var m = host.Menu(n); Console.WriteLine("closed " + n + " vis=" + m.Visible + " avail=" + m.Available + " en=" + m.Enabled); }
      host.Menu("mnuAcceptChange").PerformClick(); TreeHost.Pump();
      Console.WriteLine("EVENTS1:" + string.Join("|", host.Events));
      // label edit
      r1.BeginEdit(); TreeHost.Pump();
      Console.WriteLine("editing=" + r1.IsEditing + " ctrls=" + string.Join(",", host.View.Controls.Cast<Control>().Select(c => c.GetType().Name)));
      var tb = host.View.Controls.OfType<TextBox>().FirstOrDefault();
      if (tb != null) tb.Text = "r5";
      r1.EndEdit(false); TreeHost.Pump();
      Console.WriteLine("after edit text=" + r1.Text + " data=" + host.Revisions.latest.objECAD.Boards[0].Components[0].Instances[0].RefDes);
      Console.WriteLine("EVENTS2:" + string.Join("|", host.Events) + " dlg=" + string.Join("|", host.UnexpectedDialogs));
      // ctrl click
      host.Tree.ShownInCW(true);
      host.Select(host.Node("Components", "RES_0603", "R2"), Keys.Control);
      Console.WriteLine("ctrl sel:" + host.Revisions.nSelectedItems);
    }
  }
}}
