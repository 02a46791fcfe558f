/*
 * Builds in memory a demo ECAD data set and a host hole-name list for the example window. Create
 * calls Revision for every revision it needs, so each one gets its own board objects and changes
 * marked on one do not reach the others. It then marks instance changes and change details on two
 * of them. Revision assembles one board from the small helpers Component, Hole, Items and
 * Keepouts, which each build one array from their arguments.
 */
using cwUDTDEF;

namespace cwUDTTreeExample
{
    /// <summary>
    /// A small board built in code, standing in for the data a CAD host reads from an ECAD file:
    /// the latest data, and three revisions of it (the base; a proposed one with an added and a
    /// moved component instance, a moved hole and a removed keepout; and one proposed by MCAD
    /// with a moved component).
    /// </summary>
    public static class SampleBoard
    {
        public static clsECADRevisions Create()
        {
            clsECADRevisions revisions = new clsECADRevisions { BoardName = "Demo Board", latest = Revision() };
            // Both start as the same base layout, and the edits below index into that fixed
            // layout.
            clsRevision proposed = Revision(), proposedByMCAD = Revision();

            clsBoard board = proposed.objECAD.Boards[0];
            clsInstance added = new clsInstance { RefDes = "R3", Changed = clsInstance.InstanceChanged.Added };
            // Replaces the R1, R2 instance array of RES_0603 with R1, R2 and the new R3, since an
            // array cannot grow in place.
            board.Components[0].Instances = new[] { board.Components[0].Instances[0], board.Components[0].Instances[1], added };
            // Components[1] is CAP_0402, so its C1 instance is the moved one.
            board.Components[1].Instances[0].Changed = clsInstance.InstanceChanged.Moved;
            board.PlatedHoles[0].Instances[0].Changed = clsInstance.InstanceChanged.Moved;
            // CompKeepOuts[1] is Keep-Out B.
            board.CompKeepOuts[1].Instances[0].Changed = clsInstance.InstanceChanged.Removed;
            proposed.EDMDChangedBy = "ECAD designer";
            proposed.EDMDChangeSystem = "ECAD";
            proposed.EDMDChangedDate = "2026-12-01";
            proposed.EDMDChangeFile = "demo_rev1.idx";

            proposedByMCAD.Owner = clsRevision.RevisionOwner.MCAD;
            // Components[2] is USB_CONN, so J1 is the instance moved in this revision.
            proposedByMCAD.objECAD.Boards[0].Components[2].Instances[0].Changed = clsInstance.InstanceChanged.Moved;
            proposedByMCAD.EDMDChangedBy = "MCAD designer";
            proposedByMCAD.EDMDChangeFile = "demo_rev2.idx";

            // The first revision is one more fresh base board with no changes marked.
            revisions.Revisions = new[] { Revision(), proposed, proposedByMCAD };
            return revisions;
        }

        /// <summary>
        /// The host's hole names: plated hole number 2 is left out of the numbering, and hole 3
        /// has a name of the user's.
        /// </summary>
        public static clsHolesList HolesList()
        {
            clsHolesList holes = new clsHolesList();
            // Only plated hole entries are added to the list.
            holes.listPlatedHoles.Add(new clsHolesInfo { CircuitWorksFeatureName = "Hole 2", include = false });
            holes.listPlatedHoles.Add(new clsHolesInfo { CircuitWorksFeatureName = "Hole 3", userDefinedName = "Mounting Hole", include = true });
            return holes;
        }

        private static clsRevision Revision()
        {
            // The board's outline comes next as one four-segment extrusion and one one-segment
            // cutout, which clsExtrusion documents as a circle.
            clsBoard board = new clsBoard { Name = "Demo Board", Height = 1.6, Buildstatus = clsBaseComponent.enmBuildStatus.Standard };
            board.Shape.Extrusions = new[]
            {
                new clsExtrusion { ExtrudeType = clsExtrusion.enmExtrudeType.ExtrudeExtruded, nLineSegments = 4 },
                new clsExtrusion { ExtrudeType = clsExtrusion.enmExtrudeType.ExtrudeCutout, nLineSegments = 1 }
            };
            board.Components = new[]
            {
                Component("RES_0603", "R-1001", false, "R1", "R2"),
                Component("CAP_0402", "C-2002", false, "C1"),
                Component("USB_CONN", "J-3003", true, "J1")
            };
            // Hole(1) gives a circular hole and Hole(4) a four-segment outline. Both plated holes
            // are circles.
            board.NonPlatedHoles = new[] { Hole(1), Hole(4) };
            board.PlatedHoles = new[] { Hole(1), Hole(1) };
            board.Traces = Items("GND", "VCC");
            board.Pads = Items("Pad 1", "Pad 2");
            board.Vias = Items("Via 1", "Via 2");
            board.FilledAreas = Items("GND Pour", "VCC Pour");
            // Each keepout-style array carries its kind in Type, matching the collection
            // clsBoard.Keepouts returns for that kind. Component groups and other outlines are
            // built by this helper too. Route keep-ins, trace keepouts and the other kinds stay
            // empty.
            board.CompKeepOuts = Keepouts(clsBaseComponent.ComponentType.CK, "Keep-Out A", "Keep-Out B");
            board.RouteKeepOuts = Keepouts(clsBaseComponent.ComponentType.RK, "No Routing");
            board.ViaKeepOuts = Keepouts(clsBaseComponent.ComponentType.VK, "No Vias");
            board.CompKeepIns = Keepouts(clsBaseComponent.ComponentType.CI, "Placement Area");
            board.CompGroups = Keepouts(clsBaseComponent.ComponentType.CG, "Power Group");
            board.OtherOutlines = Keepouts(clsBaseComponent.ComponentType.Outline, "Fixture Outline");
            board.Notes = new[] { new clsNote { Text = "Fabrication note" }, new clsNote { Text = "Assembly note" } };

            clsRevision revision = new clsRevision();
            revision.objECAD.Boards = new[] { board };
            // Three layers, the third a stencil layer. The other two keep the enum default, the
            // signal type.
            revision.objECAD.Layers = new[]
            {
                new clsLayer { name = "Top" },
                new clsLayer { name = "Bottom" },
                new clsLayer { name = "Top Paste", type = clsLayer.layerType.ltSTENCILLAYER }
            };
            return revision;
        }

        private static clsComponent Component(string name, string partNumber, bool connector, params string[] refDes)
        {
            clsComponent component = new clsComponent { Name = name, PartNumber = partNumber, Height = 1.0 };
            // Only connectors get a Type. Other components keep the default value of zero, which
            // names no member of ComponentType.
            if (connector)
                component.Type = clsBaseComponent.ComponentType.Connector;
            // One instance per designator, in argument order: Component("RES_0603", ..., "R1",
            // "R2") yields instances R1 then R2. This replaces the single default instance.
            component.Instances = new clsInstance[refDes.Length];
            for (int i = 0; i < refDes.Length; i++)
                component.Instances[i] = new clsInstance { RefDes = refDes[i] };
            return component;
        }

        private static clsHole Hole(int nLineSegments)
        {
            clsHole hole = new clsHole();
            // Replaces the shape's empty extrusion array with one extrusion of the given segment
            // count.
            hole.Shape.Extrusions = new[] { new clsExtrusion { nLineSegments = nLineSegments } };
            return hole;
        }

        private static clsBaseComponent[] Items(params string[] names)
        {
            clsBaseComponent[] items = new clsBaseComponent[names.Length];
            for (int i = 0; i < names.Length; i++)
                items[i] = new clsBaseComponent { Name = names[i] };
            return items;
        }

        private static clsKeepout[] Keepouts(clsBaseComponent.ComponentType type, params string[] names)
        {
            clsKeepout[] keepouts = new clsKeepout[names.Length];
            for (int i = 0; i < names.Length; i++)
                keepouts[i] = new clsKeepout { Name = names[i], Type = type };
            return keepouts;
        }
    }
}
