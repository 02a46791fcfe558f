/*
 * Exercises clsBoard, clsComponent and clsECADRevisions directly, without a tree: lookups by
 * keepout kind, filtering, counting selections, summing up instance statuses, and accepting,
 * rejecting and undoing revisions. Most tests start from SampleBoard.Create() and use the first
 * board of its latest revision. DecisionsTouchOnlyTheAddressedUndecidedChanges reads Revisions[1]
 * instead. Every test changes its model in place, so each one builds its own.
 */
using cwUDTDEF;
using cwUDTTreeExample;
using Xunit;
using static cwUDTDEF.clsBaseComponent;

namespace cwUDTTree.Tests
{
    /// <summary>
    /// The data model's rules that the tree's jobs rest on.
    /// </summary>
    public class ModelTests
    {
        [Fact]
        public void EveryNameOfAKeepoutKindReachesItsOwnCollection()
        {
            clsBoard board = new clsBoard();
            // Collection i gets an array of length i + 1, so the count that nComponentsOfType
            // returns shows which collection a name reached. For example, a count of 5 can only
            // come from ViaKeepOuts, which is fields[4].
            clsKeepout[][] fields = new clsKeepout[12][];
            for (int i = 0; i < 12; i++)
                fields[i] = new clsKeepout[i + 1];
            board.CompKeepIns = fields[0]; board.RouteKeepIns = fields[1]; board.CompKeepOuts = fields[2];
            board.RouteKeepOuts = fields[3]; board.ViaKeepOuts = fields[4]; board.TraceKeepOuts = fields[5];
            board.TestPKeepOuts = fields[6]; board.SilkKeepOuts = fields[7]; board.HoleKeepOuts = fields[8];
            board.CompGroups = fields[9]; board.SoldermaskKeepOuts = fields[10]; board.OtherOutlines = fields[11];
            // Row i lists every ComponentType name that must land on collection i. The rows have
            // three or four aliases each.
            ComponentType[][] names =
            {
                new[] { ComponentType.OUTLINE, ComponentType.ctCOPPERVOID, ComponentType.CI },
                new[] { ComponentType.ROUTEINCLUDE, ComponentType.ctROUTEVOID, ComponentType.ctKeepoutRouteKeepin, ComponentType.RI },
                new[] { ComponentType.COMPKEEPOUT, ComponentType.ctCOPPERKEEPOUT, ComponentType.ctKeepoutCompOutline, ComponentType.CK },
                new[] { ComponentType.ROUTEKEEPOUT, ComponentType.ctROUTEKEEPOUT, ComponentType.ctKeepoutRouteKeepout, ComponentType.RK },
                new[] { ComponentType.ALLOWVIAUNDERNEATH, ComponentType.ctVIAKEEPOUT, ComponentType.ctKeepoutVia, ComponentType.VK },
                new[] { ComponentType.TRACEKEEPOUT, ComponentType.ctTRACEKEEPOUT, ComponentType.ctKeepoutTrace, ComponentType.TK },
                new[] { ComponentType.TESTPOINTKEEPOUT, ComponentType.ctPADKEEPOUT, ComponentType.ctKeepoutTestPoint, ComponentType.PK },
                new[] { ComponentType.SILKSCREENKEEPOUT, ComponentType.ctSMDKEEPOUT, ComponentType.ctKeepoutSilkscreen, ComponentType.SK },
                new[] { ComponentType.HOLEKEEPOUT, ComponentType.ctHOLEKEEPOUT, ComponentType.ctKeepoutHole, ComponentType.HK },
                new[] { ComponentType.COMPONENTGROUP, ComponentType.ctCOMPONENTOUTLINE, ComponentType.ctKeepoutClearance, ComponentType.CG },
                new[] { ComponentType.SOLDERMASEKEEPOUT, ComponentType.ctSTENCILMASK, ComponentType.ctKeepoutSolderMask, ComponentType.SM },
                new[] { ComponentType.AUXOUTLINE, ComponentType.ctOUTLINEOUTLINE, ComponentType.ctKeepoutOtherOutline, ComponentType.Outline }
            };
            for (int i = 0; i < 12; i++)
            {
                foreach (ComponentType name in names[i])
                {
                    // n is passed by ref and ignored afterwards; only the returned count is
                    // checked.
                    int n = 0;
                    Assert.Equal(i + 1, board.nComponentsOfType(name, ref n));
                }
            }
            // Connector and Outline are distinct values, so Outline reaching OtherOutlines says
            // nothing about Connector.
            Assert.NotEqual(ComponentType.Connector, ComponentType.Outline);
        }

        [Fact]
        public void FilteringWorksOnInstancesAndGroups()
        {
            clsBoard board = SampleBoard.Create().latest.objECAD.Boards[0];
            // Filtering only instance 1 leaves component 0 not fully filtered. After the call with
            // -1 as the instance index, AreCptInstancesFiltered(0) reports true.
            board.FilterCptInstance(0, 1, true);
            Assert.False(board.AreCptInstancesFiltered(0));
            board.FilterCptInstance(0, -1, true);
            Assert.True(board.AreCptInstancesFiltered(0));
            Assert.False(board.AreAllComponentsFiltered());
            // Filtering under the ctKeepoutVia name is seen when querying through the
            // ALLOWVIAUNDERNEATH alias, which matches the row of the table in the first test.
            board.FilterAllKeepouts(ComponentType.ctKeepoutVia, true);
            Assert.True(board.ViaKeepOuts[0].IsFilteredOut());
            Assert.True(board.AreAllKeepoutsFiltered(ComponentType.ALLOWVIAUNDERNEATH));
            // The sample board still reports 4 component instances after these filter calls.
            Assert.Equal(4, board.nComponentInstances());
        }

        [Fact]
        public void FilteredSelectionCountsWholeGroupsAndSkipsRootAndRevisions()
        {
            clsECADRevisions revisions = SampleBoard.Create();
            clsBoard board = revisions.latest.objECAD.Boards[0];
            // A filtered trace and a hidden layer make the selection below mix filtered and
            // unfiltered entries.
            board.Traces[0].FilterOut();
            revisions.latest.objECAD.Layers[1].visible = false;
            revisions.AddSelectedItem(0, "ID", 0, 0, 0);
            revisions.AddSelectedItem(3, "RV", 0, 0, 0);
            revisions.AddSelectedItem(1, "TR", 0, 0, 0);
            revisions.AddSelectedItem(1, "TR", 1, 0, 0);
            revisions.AddSelectedItem(1, "LY", 2, 0, 0);
            revisions.AddSelectedItem(3, "TR", 1, 0, 0);
            // Six items go in. The count of 4 leaves out the "ID" item of revision 0 and the "RV"
            // item, and 2 of the remaining items count as filtered after the changes above.
            Assert.Equal(4, revisions.nSelectedEntities());
            Assert.Equal(2, revisions.nFilteredSelectedEntities());
            // All three "TR" entries are counted, across revisions 1 and 3, even though two of
            // them share cptID 1.
            Assert.Equal(3, revisions.nSelectedItemsOfType("TR"));
        }

        [Fact]
        public void SummariesCountOnlyChanges()
        {
            // Instance 0 is unchanged and instance 1 is Moved. Only the moved one is summed, and
            // its status starts at UNKNOWN, so the result is UNKNOWN.
            clsComponent component = new clsComponent { Instances = new[] { new clsInstance(), new clsInstance { Changed = clsInstance.InstanceChanged.Moved } } };
            Assert.Equal(clsInstance.RevisionStatus.UNKNOWN, component.AreAllInstancesAccepted());
            // Rejecting the only change makes the summary REJECTED even though instance 0 is
            // undecided, because unchanged instances are left out.
            component.Instances[1].Status = clsInstance.RevisionStatus.REJECTED;
            Assert.Equal(clsInstance.RevisionStatus.REJECTED, component.AreAllInstancesAccepted());
            // Both instances are now changes, one ACCEPTED and one REJECTED, and the mix gives
            // UNKNOWN.
            component.Instances[0].Changed = clsInstance.InstanceChanged.Added;
            component.Instances[0].Status = clsInstance.RevisionStatus.ACCEPTED;
            Assert.Equal(clsInstance.RevisionStatus.UNKNOWN, component.AreAllInstancesAccepted());
            // A component with no instances also gives UNKNOWN.
            Assert.Equal(clsInstance.RevisionStatus.UNKNOWN, new clsComponent().AreAllInstancesAccepted());
        }

        [Fact]
        public void DecisionsTouchOnlyTheAddressedUndecidedChanges()
        {
            clsECADRevisions revisions = SampleBoard.Create();
            clsBoard board = revisions.Revisions[1].objECAD.Boards[0];
            // The baseline, Revisions[0], starts Confirmed, and the sample holds an open MCAD
            // proposal.
            Assert.Equal(clsRevision.RevisionStatus.Confirmed, revisions.Revisions[0].GetRevisionStatus());
            Assert.True(revisions.AnyProposedMCADChanges());

            // The assertions show that component ID 1 addresses Components[0] and that only its
            // changed instance 2 is decided. Instance 0 and the plated hole stay UNKNOWN.
            revisions.AcceptRejectChange("CO", 1, -1, -1, false, false, true, true);
            Assert.Equal(clsInstance.RevisionStatus.REJECTED, board.Components[0].Instances[2].Status);
            Assert.Equal(clsInstance.RevisionStatus.UNKNOWN, board.Components[0].Instances[0].Status);
            Assert.Equal(clsInstance.RevisionStatus.UNKNOWN, board.PlatedHoles[0].Instances[0].Status);

            // This flag pattern leaves Components[1]'s change REJECTED and the keepout ACCEPTED.
            // Once every change is decided, the revision reads Confirmed and no rsINWORK change
            // remains.
            revisions.AcceptRejectRevision(1, true, true, false, true, false);
            Assert.Equal(clsInstance.RevisionStatus.REJECTED, board.Components[1].Instances[0].Status);
            Assert.Equal(clsInstance.RevisionStatus.ACCEPTED, board.CompKeepOuts[1].Instances[0].Status);
            Assert.Equal(clsRevision.RevisionStatus.Confirmed, revisions.Revisions[1].GetRevisionStatus());
            Assert.False(revisions.AnyChangesOfType(clsRevision.RevisionStatus.rsINWORK));

            // UndoChange(1) returns true and puts the revision back to PROPOSED. A second call on
            // the same revision returns false.
            Assert.True(revisions.UndoChange(1));
            Assert.Equal(clsRevision.RevisionStatus.PROPOSED, revisions.Revisions[1].GetRevisionStatus());
            Assert.False(revisions.UndoChange(1));
        }
    }
}
