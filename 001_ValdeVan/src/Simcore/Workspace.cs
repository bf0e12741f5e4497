/*
 * Wraps one workspace of a native simulation engine reached through CppInterface, identified by an
 * integer id that is -1 when the object holds none. Instances come only from CreateWorkspace;
 * afterwards libraries, Modelica paths and model definitions are loaded into the workspace, and
 * CreateSimUnit instantiates a class as a SimUnit. On a native failure the load and instantiate
 * methods copy the engine's error text into InternalErrorMessage and clear ErrorTildeText. The
 * static helpers read a simulation file into a flat list of doubles, which GetChangeValuesData
 * later walks one scheduled change at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Text;
using System.Globalization;

namespace Simcore
{
    public  class Workspace : IDisposable
    {
        private string errorTildeText = "";
        public string InternalErrorMessage { get { return internalErrorMessage; } }
        public string ErrorTildeText { get { return errorTildeText; } }

        /// <summary>
        /// -1 means no native workspace, either none created or already disposed; every method that
        /// passes it to the engine first requires it to be non-negative.
        /// </summary>
        private int workspaceId = -1;
        private string internalErrorMessage;


        /// <summary>
        /// Returns null when the native interface is not usable or refuses to create a workspace.
        /// If building the managed object throws, the native workspace just created is deleted so
        /// it is not left without an owner.
        /// </summary>
        public static Workspace CreateWorkspace()
        {
            if (!CppInterface.Valid) return null;
            int workspaceId = CppInterface.CreateNewWorkspace();
            if (workspaceId < 0)
            {
                return null;
            }
            try
            {
                return new Workspace(){workspaceId = workspaceId};
            }
            catch
            {
                CppInterface.DeleteWorkspace(workspaceId);
            }
            return null;
        }

        public void Dispose()
        {
            // Every valid id, 0 included, is deleted once.
            if (workspaceId >= 0)
            {
                CppInterface.DeleteWorkspace(workspaceId);
                workspaceId = -1;
            }
        }

        /// <summary>
        /// isFilename is passed to the engine as 1 or 0, so library is either a file path or the
        /// library text itself; a negative return counts as failure.
        /// </summary>
        public bool AddLibrary(string library, bool isFilename)
        {
            if ((workspaceId < 0) || string.IsNullOrWhiteSpace(library))
                return false;

            if (CppInterface.LoadFile(workspaceId, library, isFilename ? 1 : 0) < 0)
            {
                internalErrorMessage = CppInterface.GetErrorString(workspaceId);
                errorTildeText = "";
                return false;
            }
            return true;
        }

        public bool AddLibrary(byte[] library)
        {
            if ((workspaceId < 0) || (library == null)) return false;
            if (CppInterface.LoadByteArray(workspaceId, library) < 0)
            {
                internalErrorMessage = CppInterface.GetErrorString(workspaceId);
                errorTildeText = "";
                return false;
            }
            return true;
        }

        private Workspace()
        {
            modelicaPathes = new HashSet<string>();
        }

        /// <summary>
        /// Optionally loads a model definition first, then instantiates classname; returns null on
        /// any failure, with the reason in InternalErrorMessage.
        /// </summary>
        public SimUnit CreateSimUnit(string classname, string modelDefinition = null, bool isModelDefinitionFilename = false, bool createUniqueClassname = true)
        { 
            if (!CppInterface.Valid) return null;
            if ((workspaceId < 0) || string.IsNullOrWhiteSpace(classname)) return null;
            if (!string.IsNullOrWhiteSpace(modelDefinition))
            {
                // With a file name and createUniqueClassname, the file is read and the class gets
                // a new name from a shared counter on each call. Example: classname Tank and
                // counter 4 give counter 5, model Tank and end Tank become model Tank5 and end
                // Tank5, and the text is loaded as source under Tank5.
                if (isModelDefinitionFilename & createUniqueClassname)
                {
                    modelDefinition = File.ReadAllText(modelDefinition);
                    SimUnit.testCaseCounter++;
                    string newClassname = classname + SimUnit.testCaseCounter;
                    modelDefinition = modelDefinition.Replace("model " + classname, "model " + newClassname);
                    modelDefinition = modelDefinition.Replace("end " + classname, "end " + newClassname);
                    classname = newClassname;
                    isModelDefinitionFilename = false;
                }

                if (CppInterface.LoadFile(workspaceId, modelDefinition, isModelDefinitionFilename ? 1 : 0) < 0)
                {
                    internalErrorMessage = CppInterface.GetErrorString(workspaceId);
                    errorTildeText = "";
                    return null;
                }
            }
            int componentId = CppInterface.InstantiateModel(workspaceId, classname);
            if (componentId < 0)
            {
                internalErrorMessage = "";
                // The error code line is placed before the engine's message.
                if (componentId == (int)ReturnCode.MODELGUIDS_NOT_IDENTICAL)
                    internalErrorMessage += "Error code: " + ReturnCode.MODELGUIDS_NOT_IDENTICAL + "\r\n";
                // A class named classname is deleted from the workspace whenever a model
                // definition was passed, so a failed instantiation does not leave it loaded.
                if (modelDefinition != null)
                    CppInterface.DeleteClass(workspaceId, classname);

                internalErrorMessage += CppInterface.GetErrorString(workspaceId);
                errorTildeText = "";
                return null;
            }
            try
            {
                // The last argument tells SimUnit whether a model definition was passed to this
                // call.
                return new SimUnit(workspaceId, componentId, classname, modelDefinition != null);
            }
            catch
            {
                if (modelDefinition != null)
                    CppInterface.DeleteClass(workspaceId, classname);
            }
            return null;
        }

        public bool CreateAlgorithmCppHeaderFile(string headerFilename)
        {
            if (!CppInterface.Valid) return false;
            if (workspaceId < 0)
                return false;
            // Only a return of exactly 0 counts as success.
            return CppInterface.CreateAlgorithmCppHeaderFile(workspaceId, headerFilename) == 0;
        }

        /// <summary>
        /// Paths already passed to the engine; the set compares strings exactly and
        /// case-sensitively, so paths differing only in case or separators are passed again.
        /// </summary>
        private HashSet<string> modelicaPathes;
        public void AddModelicaPath(string path)
        {
            // Each path is passed to the engine once; when the workspace id is negative the path
            // is neither stored nor passed.
            if (workspaceId >= 0 && !modelicaPathes.Contains(path))
            {
                modelicaPathes.Add(path);
                CppInterface.AddModelicaPath(workspaceId, path);
            }
        }

        /// <summary>
        /// Parses with the invariant culture and NumberStyles.Any, so 1.5 reads the same on any
        /// machine; a missing attribute makes Attribute return null and the access throw.
        /// </summary>
        public static double RealValueOfAttribute(XElement node, string attributeName)
        {
            return double.Parse(node.Attribute(attributeName).Value, NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Outputs are reset before anything is read, so on a false result the caller sees those
        /// reset values or whatever was filled before the failure; inputChanges must be non-null
        /// because it is cleared outside the try.
        /// </summary>
        public static bool CreateDataFromSimFile(string simFile, out string mapData, ref double simFileStopTime, ref List<double> inputChanges, ref string varsToWatch)
        {
            mapData = null;
            simFileStopTime = -1;
            inputChanges.Clear();
            varsToWatch = "";
            try
            {
                if (File.Exists(simFile))
                {
                    XElement doc = XElement.Load(simFile);
                    if (doc == null) return false;
                    // Without a variable-mapping element the method fails; each child's name
                    // attribute becomes one line of mapData.
                    var node = doc.Element("variable-mapping");
                    if (node == null) return false;
                    StringBuilder sb = new StringBuilder();
                    foreach (var childnode in node.Elements())
                    {
                        sb.Append(childnode.Attribute("name").Value);
                        sb.Append(Environment.NewLine);
                    }
                    mapData = sb.ToString();

                    // Get watch data
                    node = doc.Element("watch");
                    // Watch names are trimmed and joined with |, the trailing separator removed;
                    // for a and b varsToWatch is a|b, and it stays empty when there are no
                    // children.
                    if (node != null)
                    {
                        sb.Clear();
                        foreach (var childnode in node.Elements())
                        {
                            sb.Append(childnode.Attribute("name").Value.Trim());
                            sb.Append("|");
                        }
                        if (sb.Length > 0)
                        {
                            sb.Remove(sb.Length - 1, 1);
                            varsToWatch = sb.ToString();
                        }
                    }

                    // Get schedule
                    node = doc.Element("schedule");
                    // A schedule with a parsable stop-time is required; a missing schedule returns
                    // false even though mapData and varsToWatch are already set.
                    if (node == null) return false;
                    if (!double.TryParse(node.Attribute("stop-time").Value, NumberStyles.Any, CultureInfo.InvariantCulture, out simFileStopTime))
                        return false;
                    // Each schedule child appends time, real count, real index/value pairs,
                    // integer count, integer index/value pairs. Example: time 2 with real index 3
                    // value 0.5 and no integer inputs appends 2, 1, 3, 0.5, 0.
                    foreach (var childnode in node.Elements())
                    {
                        inputChanges.Add(RealValueOfAttribute(childnode, "time"));
                        int changedInputs = 0;
                        // A 0 placeholder is appended at the count's slot and overwritten once the
                        // pairs are counted.
                        int counterPos = inputChanges.Count;
                        inputChanges.Add(0);

                        // Real inputs
                        var node2 = childnode.Element("real-inputs");
                        if (node2 != null)
                        {
                            foreach (var childnode2 in node2.Elements())
                            {
                                changedInputs++;
                                inputChanges.Add(RealValueOfAttribute(childnode2, "index"));
                                inputChanges.Add(RealValueOfAttribute(childnode2, "value"));
                            }
                        }
                        inputChanges[counterPos] = changedInputs;
                        changedInputs = 0;
                        counterPos = inputChanges.Count;
                        inputChanges.Add(0);

                        // Integer inputs
                        node2 = childnode.Element("integer-inputs");
                        if (node2 != null)
                        {
                            foreach (var childnode2 in node2.Elements())
                            {
                                changedInputs++;
                                inputChanges.Add(RealValueOfAttribute(childnode2, "index"));
                                inputChanges.Add(RealValueOfAttribute(childnode2, "value"));
                            }
                        }
                        inputChanges[counterPos] = changedInputs;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the data to set new real/int values at the current time.
        /// The data must have been created with ClawOpsGenericInterface.ScheduleRealInput() and ClawOpsGenericInterface.ScheduleIntInput() in the correct order.
        /// </summary>
        /// <param name="inputChanges">List with input value changes</param>
        /// <param name="inputChangesIndex">Current position of index in the list (internally modified)</param>
        /// <param name="realIds">Ids of real number inputs</param>
        /// <param name="realValues">New real values of inputs</param>
        /// <param name="intIds">Ids of integer inputs</param>
        /// <param name="intValues">New integer values of inputs</param>
        /// <returns>Time of the next change of inputs</returns>
        public static double GetChangeValuesData(List<double> inputChanges, ref int inputChangesIndex, ref int[] realIds, ref double[] realValues, ref int[] intIds, ref int[] intValues)
        {
            // Past the end, 1e+99 is returned and the arrays are untouched, so the next change
            // time lies beyond any run.
            if (inputChangesIndex >= inputChanges.Count)
                return 1e+99;
            double time = inputChanges[inputChangesIndex++];    // time when next change should happen

            // Real inputs
            int count = (int)inputChanges[inputChangesIndex++];
            // Arrays are reallocated only when the count differs, so equal-sized sets reuse the
            // caller's arrays; realIds and intIds must be non-null, and realValues and intValues
            // at least as long as their id arrays.
            if (count != realIds.Length)
            {
                realIds = new int[count];
                realValues = new double[count];
            }
            for (int i = 0; i < count; i++)
            {
                // Casting to int truncates, so a stored 3.0 gives 3, and the index advances by two
                // per pair. Example: with the list 2, 1, 3, 0.5, 0 from index 0, the call returns
                // 2 with realIds [3], realValues [0.5], no integer inputs, and the index at 5.
                realIds[i] = (int)inputChanges[inputChangesIndex++];
                realValues[i] = inputChanges[inputChangesIndex++];
            }

            // Int inputs
            count = (int)inputChanges[inputChangesIndex++];
            if (count != intIds.Length)
            {
                intIds = new int[count];
                intValues = new int[count];
            }
            for (int i = 0; i < count; i++)
            {
                intIds[i] = (int)inputChanges[inputChangesIndex++];
                intValues[i] = (int)inputChanges[inputChangesIndex++];
            }
            return time;
        }
    }
}
