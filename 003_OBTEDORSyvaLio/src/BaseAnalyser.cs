using System;
using System.Collections.Generic;
using System.Linq;

using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio
{
    ///<summary>The BaseAnalyser class is used for creating analysers to analyse race results (the ResultSet class).</summary>
    ///<summary>Writing functionality for displaying analyser preferences and attaining these settings should be added in GetOptions() and SetOptions() in the derived analysers.</summary>
    public class BaseAnalyser
    {
        ///<summary>List<ResultSet> containing all the race results from the simulator.</summary>
        ///<summary>This list is stored locally in this class.</summary>
        protected List<ResultSet> rsSimResults;

        ///<summary>Name of the analyser.</summary>
        protected string sAnalyserName = "Analyser";

        ///<summary>Description of the analyser.</summary>
        protected string sAnalyserDescription = "";

        ///<summary>Constructor for BaseAnalyser, performs initial class setup tasks needed to ensure proper functionality.</summary>
        ///<summary>The local data stores of the simulator (vehicles, environments, etc) must be initialised before calling this function</summary>
        ///<summary>This is due to the simulator launching the function upon initialisation.</summary>
        public BaseAnalyser()
        {
            // SetupAnalyser is virtual and is called here before any derived constructor body has
            // run, so an override sees only field initialisers, not values set in its own
            // constructor.
            SetupAnalyser();
        }

        ///<summary>Launcher for analyser, loads results and runs analyser in succession without time delay in between</summary>
        ///<summary>This is used by the simulator when it launches the analyser for the first time</summary>
        ///<param name="results">List<ResultSet> created by the simulator which contains all the race results</param>
        public void LaunchAnalyser(List<ResultSet> results)
        {
            // Loading comes first so that invalid results throw before any analysis starts and
            // RunAnalyser never sees an unchecked list.
            LoadResults(results);
            RunAnalyser();
        }

        ///<summary>Alternative to LaunchAnalyser(List<ResultSet> results)</summary>
        ///<summary>Used to launch analyser without creating new ResultsSets</summary>
        ///<summary>Intended for when the GUI wants to view the analyse preferences and then decides to run analysis, no new ResultsSet are created during this process</summary>
        public void LaunchAnalyser()
        {
            // This overload reuses results loaded earlier; rsSimResults is only ever assigned
            // through LoadResults, so a non-null value here has already passed the null and empty
            // checks.
            if (rsSimResults == null)
            {
                throw new Exception("Initialise the result set before launching the analyser.");
            }

            RunAnalyser();
        }

        ///<summary>Sets virtual functions in the BaseAnalyser, these functions are to be rewritten in their respected derived analyser</summary>
        ///<summary>The reason for this is to let derived analysers know that they must do the rewriting tasks when the functions are called </summary>
        protected virtual void RunAnalyser()
        {
            // A derived analyser that does not override RunAnalyser fails here on launch instead
            // of silently producing no analysis.
            throw new Exception("Analyser cannot be run from the BaseAnalyser class.");
        }

        ///<summary>Alternative constructor for BaseAnalyser, performs initial class setup tasks needed to ensure proper functionality.</summary>
        ///<summary>Loads ResultSet list for analysis</summary>
        ///<summary>This function is not used by the simulator, merely as a tool to execute a analyser programmatically</summary>
        ///<param name="results">List<ResultSet> containing all the race results from the simulator.</param>
        public BaseAnalyser(List<ResultSet> results)
        {
            // Setup runs before results are loaded, so SetupAnalyser must not read rsSimResults;
            // it is still null at this point.
            SetupAnalyser();
            LoadResults(results);
        }

        ///<summary>Sets the analyser type, so the simulator somewhat knows how to handle it.</summary>
        public virtual AnalyserType IsAnalyser
        {
            // NoVehicle is the default, so a derived analyser that handles races must override
            // this or the simulator will treat it as not dealing with vehicle races.
            get { return AnalyserType.NoVehicle; }
        }

        ///<summary>Sets the data needed for the analyser to be executed, used by the base analyser class.</summary>
        ///<summary>This will be overwritten or added to in the derived analyser to run specific procedures</summary>
        protected virtual void SetupAnalyser()
        {
            // Calling the base constructor on BaseAnalyser itself always reaches this throw, so
            // the class can only be instantiated through a derived type that overrides
            // SetupAnalyser without calling base.
            throw new Exception("BaseAnalyser cannot be used directly, it must be extended to provide specific functionality.");
        }

        ///<summary>Loads the race result from simulator</summary>
        ///<summary>Loads them into local list rsSimResults</summary>
        ///<param name="results">List<ResultSet> containing all the race results from the simulator.</param>
        public void LoadResults(List<ResultSet> results)
        {
            if (results == null)
            {
                throw new ArgumentNullException("results", "Result list cannot be null.");
            }

            // An empty list is rejected as well as null, so once loading succeeds, RunAnalyser can
            // rely on at least one ResultSet being present.
            if (results.Count == 0)
            {
                throw new ArgumentException("Results list cannot be empty.","results");
            }

            // The caller's list is stored by reference, not copied, so later changes the caller
            // makes to it are seen by the next analysis run.
            rsSimResults = results;
        }
        
        ///<summary>Returns the name of the analyser</summary>
        public string GetAnalyserName()
        {
            return sAnalyserName;
        }

        ///<summary>Returns the description of the analyser</summary>
        public string GetAnalyserDescription()
        {
            return sAnalyserDescription;
        }

        ///<summary>Returns the name of the analyser.</summary>
        public override string ToString()
        {
            // ToString returns the name so an analyser object can be shown directly wherever its
            // string form is used, such as list controls.
            return GetAnalyserName();
        }
    }

    ///<summary>Enum signaling the type of analysis the analyser will conduct</summary>
    ///<summary>Used by the simulator to handle the analyser accordingly</summary>
    public enum AnalyserType
    {
        ///<summary>Analyser deals with single vehciles races - simulator will exclude multi-vehicle races from list of races to be analysed</summary>
        SingleVehicle,
        ///<summary>Analyser deals with multi vehciles races - simulator will exclude single-vehicle races from list of races to be analysed</summary>
        MultiVehicle,
        ///<summary>Analyser deals with single vehciles or multi-vehicle races depeding on analyser preferences select by user</summary>
        OneOrMoreVehicle,
        ///<summary>Analyser deals will not deal with a vehicles races - used for analysers that output information about simulator environments, routes and vehicle types </summary>
        NoVehicle,
    }
}
