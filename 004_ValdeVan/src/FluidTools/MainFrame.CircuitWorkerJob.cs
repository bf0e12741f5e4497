using System.Collections.Generic;
using System.ComponentModel;

using GalriVia;

namespace FluidTools
{
    public partial class MainFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// One background update of a circuit's components: what the timer hands to a worker (CircuitWorker_DoWork) and what the
        /// worker hands back. The two standing jobs (_f1b50_, _f1b51_) are cleared and filled again for each run.
        /// </summary>
        private class CircuitWorkerJob
        {
            /// <summary>Job number; reference data built for a lower number is stale.</summary>
            public ulong jobNumber;
            /// <summary>The worker that runs the job.</summary>
            public BackgroundWorker worker;
            /// <summary>The view whose circuit is updated.</summary>
            public DrawingView view;
            /// <summary>The circuit's project, or null.</summary>
            public FTProject project;
            public bool _f1b3c_;
            public bool _f1b3d_;
            /// <summary>Component count when the work began; the result is dropped when the circuit changed.</summary>
            public int componentCount;
            /// <summary>Set to 1 to ask the running job to stop.</summary>
            public int stopRequested;
            public FTCircuit.UndoSnapshot _f1b40_;
            /// <summary>Temporary snapshot files written by the job.</summary>
            public string circuit_temp_file;
            public string project_temp_file;
            public FTCircuit.ExportTableData _f1b43_;
            public bool _f1b44_;
            public bool _f1b45_;
            public bool _f1b46_;
            /// <summary>Only database data and cross references are refreshed.</summary>
            public bool _f1b47_;
            public bool _f1b49_;
            public bool _f1b4b_;
            public bool _f1b4c_;
            public double[] _f1b4d_;
            public bool _f1b4e_;
            public List<long> _f1b4f_;
            public bool changed_flag;
            public bool _f404_;
            public bool _f405_;
            /// <summary>The copies of the components the job works on.</summary>
            public FTCircuit.ComponentList<FTComponent> components;
            public FTCircuit.DrawingLayer[] Layers;
            /// <summary>The live circuit the copies come from.</summary>
            public FTCircuit ref_circ;

            public CircuitWorkerJob(ulong jn)
            {
                jobNumber = jn;
            }

            /// <summary>
            /// Empties the job, so nothing of the previous run is carried into the next one.
            /// </summary>
            public void Clear()
            {
                jobNumber = 0;
                worker = null;
                view = null;
                project = null;
                _f1b3c_ = _f1b3d_ = false;
                componentCount = stopRequested = 0;
                _f1b40_ = null;
                circuit_temp_file = project_temp_file = null;
                _f1b43_ = default(FTCircuit.ExportTableData);
                _f1b44_ = _f1b45_ = _f1b46_ = _f1b47_ = _f1b49_ = _f1b4b_ = _f1b4c_ = _f1b4e_ = changed_flag = _f404_ = _f405_ = false;
                _f1b4d_ = null;
                _f1b4f_ = null;
                components = null;
                Layers = null;
                ref_circ = null;
            }
        }
    }
}
