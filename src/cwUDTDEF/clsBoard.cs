/*
 * Holds one board's items in typed arrays and lets callers reach them by keepout kind or by the
 * two-letter codes that tree nodes carry. Keepouts maps a kind to its array, and Items maps a code
 * to its array, using Keepouts for most keepout codes. AllInstances, the count helpers and the
 * filter helpers all build on these lookups. Filtering is stored only on instances: filtering an
 * item sets every one of its instances, and an item counts as filtered when all its instances are.
 * Each array starts empty, so counts and filter queries work before any data is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace cwUDTDEF
{
    /// <summary>
    /// One board: its shape and every collection of items on it. Counts are the lengths of the
    /// arrays. The keepout collections are reached by kind through Keepouts.
    /// </summary>
    public class clsBoard : clsComponent
    {
        public clsBoardShape Shape = new clsBoardShape();
        public clsComponent[] Components = new clsComponent[0];
        public clsHole[] NonPlatedHoles = new clsHole[0];
        public clsHole[] PlatedHoles = new clsHole[0];
        public clsBaseComponent[] Traces = new clsBaseComponent[0];
        public clsBaseComponent[] Pads = new clsBaseComponent[0];
        public clsBaseComponent[] Vias = new clsBaseComponent[0];
        public clsBaseComponent[] FilledAreas = new clsBaseComponent[0];
        public clsNote[] Notes = new clsNote[0];
        public clsKeepout[] CompKeepIns = new clsKeepout[0];
        public clsKeepout[] RouteKeepIns = new clsKeepout[0];
        public clsKeepout[] CompKeepOuts = new clsKeepout[0];
        public clsKeepout[] RouteKeepOuts = new clsKeepout[0];
        public clsKeepout[] ViaKeepOuts = new clsKeepout[0];
        public clsKeepout[] TraceKeepOuts = new clsKeepout[0];
        public clsKeepout[] TestPKeepOuts = new clsKeepout[0];
        public clsKeepout[] SilkKeepOuts = new clsKeepout[0];
        public clsKeepout[] HoleKeepOuts = new clsKeepout[0];
        public clsKeepout[] CompGroups = new clsKeepout[0];
        public clsKeepout[] SoldermaskKeepOuts = new clsKeepout[0];
        public clsKeepout[] OtherOutlines = new clsKeepout[0];

        /// <summary>
        /// The board's own decision state, held on its instance.
        /// </summary>
        public clsInstance.RevisionStatus Status => Instances[0].Status;

        /// <summary>
        /// Each count is the array's current length, so it follows any array assigned later, as the
        /// example does when it fills a board.
        /// </summary>
        public int nComponents => Components.Length;
        public int nNonPlatedHoles => NonPlatedHoles.Length;
        public int nPlatedHoles => PlatedHoles.Length;
        public int nTraces => Traces.Length;
        public int nPads => Pads.Length;
        public int nVias => Vias.Length;
        public int nFilledAreas => FilledAreas.Length;
        public int nNotes => Notes.Length;
        public int nCompKeepIns => CompKeepIns.Length;
        public int nRouteKeepIns => RouteKeepIns.Length;
        public int nCompKeepOuts => CompKeepOuts.Length;
        public int nRouteKeepOuts => RouteKeepOuts.Length;
        public int nViaKeepOuts => ViaKeepOuts.Length;
        public int nTraceKeepOuts => TraceKeepOuts.Length;
        public int nTestPKeepOuts => TestPKeepOuts.Length;
        public int nSilkKeepOuts => SilkKeepOuts.Length;
        public int nHoleKeepOuts => HoleKeepOuts.Length;
        public int nCompGroups => CompGroups.Length;
        public int nSoldermaskKeepOuts => SoldermaskKeepOuts.Length;
        public int nOtherOutlines => OtherOutlines.Length;

        /// <summary>
        /// The collection that holds keepouts of the given kind.
        /// </summary>
        internal clsKeepout[] Keepouts(ComponentType kind)
        {
            // Covers the twelve keepout kinds. Because the enum gives several names to each value,
            // an alias such as COMPKEEPOUT lands on the same case as CK. Connector, and any value
            // outside 1 to 12, throws.
            switch (kind)
            {
                case ComponentType.CI: return CompKeepIns;
                case ComponentType.RI: return RouteKeepIns;
                case ComponentType.CK: return CompKeepOuts;
                case ComponentType.RK: return RouteKeepOuts;
                case ComponentType.VK: return ViaKeepOuts;
                case ComponentType.TK: return TraceKeepOuts;
                case ComponentType.PK: return TestPKeepOuts;
                case ComponentType.SK: return SilkKeepOuts;
                case ComponentType.HK: return HoleKeepOuts;
                case ComponentType.CG: return CompGroups;
                case ComponentType.SM: return SoldermaskKeepOuts;
                case ComponentType.Outline: return OtherOutlines;
                default: throw new ArgumentException("Not a keepout kind: " + kind);
            }
        }

        /// <summary>
        /// The items a node's two-letter tag code stands for; the board itself for its shape.
        /// </summary>
        internal clsBaseComponent[] Items(string code)
        {
            switch (code)
            {
                // Both BO and BD give a one-element array holding the board itself, so the board's
                // own instance is reached like any other item's.
                case "BO":
                case "BD": return new clsBaseComponent[] { this };
                case "CO": return Components;
                case "NH": return NonPlatedHoles;
                case "PH": return PlatedHoles;
                case "TR": return Traces;
                case "PD": return Pads;
                case "VA": return Vias;
                case "FA": return FilledAreas;
                // The clsNote array is returned as a clsBaseComponent array through array
                // covariance. Storing a non-note element into the result would throw
                // ArrayTypeMismatchException.
                case "NN": return Notes;
                // OO is listed on its own because no enum member is named OO. It goes straight to
                // the other-outlines collection.
                case "OO": return OtherOutlines;
                case "CI": case "RI": case "CK": case "RK": case "VK": case "TK":
                case "PK": case "SK": case "HK": case "CG": case "SM":
                    // The code text is parsed as the enum member of that name: "VK" parses to 5,
                    // and Keepouts returns ViaKeepOuts.
                    return Keepouts((ComponentType)Enum.Parse(typeof(ComponentType), code));
                // Unknown codes give an empty array rather than an error, so callers that iterate
                // the result do nothing.
                default: return new clsBaseComponent[0];
            }
        }

        /// <summary>
        /// Every instance on the board, the board's own included.
        /// </summary>
        internal IEnumerable<clsInstance> AllInstances()
        {
            // The list has no NN, so note instances are not part of the result. OO appears once,
            // so other outlines are visited once.
            string[] codes = { "BO", "CO", "NH", "PH", "TR", "PD", "VA", "FA", "OO", "CI", "RI", "CK", "RK", "VK", "TK", "PK", "SK", "HK", "CG", "SM" };
            // Flattens code by code: the board's own instance first, then each component's
            // instances in array order, and so on down the list.
            return codes.SelectMany(code => Items(code)).SelectMany(item => item.Instances);
        }

        /// <summary>
        /// Stores the length of the kind's keepout array in n and returns the same number. A
        /// non-keepout kind throws from Keepouts before n is written.
        /// </summary>
        public int nComponentsOfType(ComponentType kind, ref int n)
        {
            n = Keepouts(kind).Length;
            return n;
        }

        public int nComponentInstances()
        {
            // Sums instances, not components: the sample board's R1, R2, C1 and J1 give 4.
            return Components.Sum(component => component.nInstances);
        }

        private static void Filter(IEnumerable<clsBaseComponent> items, bool filterOut)
        {
            foreach (clsBaseComponent item in items)
                item.Filter(filterOut);
        }

        /// <summary>
        /// All is true for an empty collection, so a board with no items of a kind reports them as
        /// all filtered.
        /// </summary>
        private static bool AllFiltered(IEnumerable<clsBaseComponent> items)
        {
            return items.All(item => item.IsFilteredOut());
        }

        public void FilterAllComponents(bool filterOut) { Filter(Components, filterOut); }
        public void FilterAllHoles(bool plated, bool filterOut) { Filter(plated ? PlatedHoles : NonPlatedHoles, filterOut); }
        public void FilterAllKeepouts(ComponentType kind, bool filterOut) { Filter(Keepouts(kind), filterOut); }
        public void FilterAllTraces(bool filterOut) { Filter(Traces, filterOut); }
        public void FilterAllPads(bool filterOut) { Filter(Pads, filterOut); }
        public void FilterAllVias(bool filterOut) { Filter(Vias, filterOut); }
        public void FilterAllAreas(bool filterOut) { Filter(FilledAreas, filterOut); }

        public void FilterAllNotes(bool filterOut) { Filter(Notes, filterOut); }

        /// <summary>
        /// The index-based filters do no range check of their own, so an index outside the array
        /// throws IndexOutOfRangeException.
        /// </summary>
        public void FilterKeepout(ComponentType kind, int index, bool filterOut) { Keepouts(kind)[index].Filter(filterOut); }
        public void FilterTrace(int index, bool filterOut) { Traces[index].Filter(filterOut); }
        public void FilterPad(int index, bool filterOut) { Pads[index].Filter(filterOut); }
        public void FilterVia(int index, bool filterOut) { Vias[index].Filter(filterOut); }
        public void FilterArea(int index, bool filterOut) { FilledAreas[index].Filter(filterOut); }

        /// <summary>
        /// Filters one instance of a component, or all of them when inst is -1.
        /// </summary>
        public void FilterCptInstance(int cpt, int inst, bool filterOut)
        {
            // An inst of -1 sets every instance of the component, and any other value is used as
            // an instance index. For instances R1, R2 and R3, inst 1 filters R2 only.
            if (inst == -1)
                Components[cpt].Filter(filterOut);
            else
                Components[cpt].Instances[inst].FilteredOut = filterOut;
        }

        public bool AreAllComponentsFiltered() { return AllFiltered(Components); }
        /// <summary>
        /// True only when every instance of the component is filtered out, so filtering one of two
        /// instances leaves it false.
        /// </summary>
        public bool AreCptInstancesFiltered(int cpt) { return Components[cpt].IsFilteredOut(); }
        public bool AreAllHolesFilteredOut(bool plated) { return AllFiltered(plated ? PlatedHoles : NonPlatedHoles); }
        public bool AreAllKeepoutsFiltered(ComponentType kind) { return AllFiltered(Keepouts(kind)); }
        public bool AreAllTracesFilteredOut() { return AllFiltered(Traces); }
        public bool AreAllPadsFilteredOut() { return AllFiltered(Pads); }
        public bool AreAllViasFilteredOut() { return AllFiltered(Vias); }
        public bool AreAllFilledAreasFilteredOut() { return AllFiltered(FilledAreas); }
        public bool AreAllNotesFiltered() { return AllFiltered(Notes); }
    }

    public class clsNote : clsBaseComponent
    {
        public string Text = "";
    }
}
