/*
 * Builds the tree that a scan result or a cleanup request is made of. Groups hold nested groups
 * and data sources, data sources hold paths, and paths hold remains, with each node keeping the
 * scanner model it was made for. Children live in private lists that grow only through the Add
 * methods and are read through IReadOnlyList views, so callers cannot remove or reorder them.
 */
using System.Collections.Generic;
using Alvario.Modules.MyComputer.Core.ScannerModels;

namespace Alvario.Modules.MyComputer.Core.ResultModels
{
    /// <summary>
    /// What a scan found, or what a cleanup is asked to remove: a tree of groups, data sources,
    /// paths and their remains.
    /// </summary>
    public class ScannerResult
    {
        /// <summary>
        /// The top level holds only groups, so a data source must sit inside a group to be part of
        /// a result.
        /// </summary>
        private readonly List<TrashGroupScannerResult> trashGroupScannerResults = new List<TrashGroupScannerResult>();

        public IReadOnlyList<TrashGroupScannerResult> TrashGroupScannerResults => trashGroupScannerResults;

        public void AddTrashGroupScannerResult(TrashGroupScannerResult trashGroupScannerResult)
        {
            trashGroupScannerResults.Add(trashGroupScannerResult);
        }
    }

    public class TrashGroupScannerResult
    {
        /// <summary>
        /// A group can nest other groups as well as data sources. The two kinds are kept in
        /// separate lists, so order is kept only within each kind.
        /// </summary>
        private readonly List<TrashGroupScannerResult> trashGroupScannerResults = new List<TrashGroupScannerResult>();
        private readonly List<TrashDataSourceScannerResult> trashDataSourceScannerResults = new List<TrashDataSourceScannerResult>();

        public TrashGroupScannerResult(TrashGroupScannerModel trashGroupScannerModel)
        {
            TrashGroupScannerModel = trashGroupScannerModel;
        }

        public TrashGroupScannerModel TrashGroupScannerModel { get; }

        public IReadOnlyList<TrashGroupScannerResult> TrashGroupScannerResults => trashGroupScannerResults;

        public IReadOnlyList<TrashDataSourceScannerResult> TrashDataSourceScannerResults => trashDataSourceScannerResults;

        /// <summary>
        /// Adds without checking for null or duplicates, so adding the same child twice lists it
        /// twice.
        /// </summary>
        public void AddTrashGroupScannerResult(TrashGroupScannerResult trashGroupScannerResult)
        {
            trashGroupScannerResults.Add(trashGroupScannerResult);
        }

        public void AddTrashDataSourceScannerResults(TrashDataSourceScannerResult trashDataSourceScannerResult)
        {
            trashDataSourceScannerResults.Add(trashDataSourceScannerResult);
        }
    }

    public class TrashDataSourceScannerResult
    {
        private readonly List<TrashPathScannerResult> trashPathScannerResults = new List<TrashPathScannerResult>();

        public TrashDataSourceScannerResult(TrashDataSourceScannerModel trashDataSourceScannerModel)
        {
            TrashDataSourceScannerModel = trashDataSourceScannerModel;
        }

        public TrashDataSourceScannerModel TrashDataSourceScannerModel { get; }

        public IReadOnlyList<TrashPathScannerResult> TrashPathScannerResults => trashPathScannerResults;

        public void AddTrashPathScannerResult(TrashPathScannerResult trashPathScannerResult)
        {
            trashPathScannerResults.Add(trashPathScannerResult);
        }
    }

    public class TrashPathScannerResult
    {
        private readonly List<TrashPathRemain> trashPathRemains = new List<TrashPathRemain>();

        /// <summary>
        /// Each remain added here also carries a path model of its own, and nothing in this class
        /// checks that the two match.
        /// </summary>
        public TrashPathScannerResult(TrashPathScannerModel trashPathScannerModel)
        {
            TrashPathScannerModel = trashPathScannerModel;
        }

        public TrashPathScannerModel TrashPathScannerModel { get; }

        public IReadOnlyList<TrashPathRemain> TrashPathRemains => trashPathRemains;

        /// <summary>
        /// Remains keep the order they were added in, as in every list of this tree.
        /// </summary>
        public void AddTrarshPathRemain(TrashPathRemain trashPathRemain)
        {
            trashPathRemains.Add(trashPathRemain);
        }
    }

    /// <summary>
    /// One thing left behind that a path definition found.
    /// </summary>
    public class TrashPathRemain
    {
        /// <summary>
        /// Holds only the model that found this remain; no file name or size is kept here.
        /// </summary>
        public TrashPathRemain(TrashPathScannerModel trashPathScannerModel)
        {
            TrashPathScannerModel = trashPathScannerModel;
        }

        public TrashPathScannerModel TrashPathScannerModel { get; }
    }
}
