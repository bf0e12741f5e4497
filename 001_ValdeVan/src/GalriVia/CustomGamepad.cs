/*
 * Reads game controllers through a native library chosen by process bitness, keeps each physical
 * device in a stable numbered slot, and serves values by text labels such as "0.5", "0.X" or
 * "0.Wheel.X.Y". The static constructor binds the native entry points. Start then runs init, which
 * enumerates devices and attaches a background loop. On each tick, under syncRoot, the loop
 * updates controller data and, depending on CurrentMode, watches for a moved axis, a pressed
 * button or a turned stick pair, then publishes the result as LearnedLabel. TryGetValue parses a
 * label once and caches its binding, and it returns false until init has succeeded. SetVibration
 * and Dispose call the native side directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using LabelBinding = GalriVia.ControllerAxisParameters; // internal type: not a global alias (part 004 links GlobalAliases.cs)

namespace GalriVia
{
    public partial class CustomGamepad
    {
        /// <summary>
        /// Native enumeration signature: count goes in as the capacity and is read back as the
        /// number of entries the callee placed behind data, and cDataSize passes the managed struct
        /// size so both sides agree on the layout.
        /// </summary>
        public unsafe delegate int GetControllersDataDelegate(out ControllerData* data, ref int count, IntPtr wndHnd, int cDataSize);

        public delegate int UpdateControllersDataDelegate();

        public delegate int SetVibrationDelegate(int controllerIndex, int forceLeft, int forceRight);

        public delegate void DeleteDirectInputDelegate();

        /// <summary>
        /// Bound by the static constructor to either the 32-bit or the 64-bit imports. They stay
        /// null when the native library check fails, and a call through a null one throws, which
        /// refreshControllers catches and turns into false.
        /// </summary>
        public static GetControllersDataDelegate getControllersData;

        public static UpdateControllersDataDelegate updateControllersData;

        public static SetVibrationDelegate setVibration;

        public static DeleteDirectInputDelegate deleteDirectInput;

        /// <summary>
        /// Number of slots, set to 12 in the static constructor. It bounds every per-controller
        /// index and is the capacity passed to the native enumeration.
        /// </summary>
        private static int maxControllers;

        /// <summary>
        /// Slot table indexed by the controller number used in labels. refreshControllers turns
        /// every slot whose valid is not -1 into 0 before refilling, and readers only use slots
        /// whose valid is 1.
        /// </summary>
        private static ControllerData[] controllers;

        /// <summary>
        /// Per-slot reference readings subtracted by getAxisDelta; refreshControllers marks every
        /// entry invalid (-1).
        /// </summary>
        private static ControllerData[] baseline;

        /// <summary>
        /// Maps a native device index to the slot it was placed in, or -1 when unplaced.
        /// SetVibration searches it for a slot number to find the native index.
        /// </summary>
        private static int[] controllerMap;

        /// <summary>
        /// Last forces sent, per native index, so SetVibration can skip repeats.
        /// </summary>
        private static int[] lastForceLeft;

        private static int[] lastForceRight;

        /// <summary>
        /// Number of devices the native side reported on the last refresh; Start returns it.
        /// </summary>
        private static int controllerCount;

        /// <summary>
        /// Native device array set by getControllersData. Entries are copied by value into
        /// controllers, so slots hold no pointers into it.
        /// </summary>
        private unsafe static ControllerData* dataCPP;

        private static IntPtr windowHandle;

        /// <summary>
        /// Cache from label text to its parsed binding, so TryGetValue runs the regex only on the
        /// first read of each label.
        /// </summary>
        private static Dictionary<string, LabelBinding> labelDic;

        private static Regex labelRegex;

        /// <summary>
        /// Divisor from raw axis units to the values callers see: with 10000, a raw 2500 reads as
        /// 0.25.
        /// </summary>
        private static double axisScale;

        /// <summary>
        /// Half-width of the centre band for wheel input: when both axes lie strictly within ±0.3,
        /// getWheelValue holds the last angle.
        /// </summary>
        private static double wheelDeadZone;

        /// <summary>
        /// How far an axis must move from its reference during learning. learnAxis sets it to 0.75
        /// and learnWheel to 0.5, and learnAxisOrButton uses whichever value was left, starting
        /// from 0.3.
        /// </summary>
        private static double learnThreshold;

        /// <summary>
        /// Runs the polling loop that init attaches; Stop requests cancellation through it.
        /// </summary>
        private static BackgroundWorker worker;

        /// <summary>
        /// Guards the state shared by the worker loop and public callers. The public properties
        /// lock it as well, and since Monitor locks are re-entrant, the loop can set CurrentMode
        /// while already holding it.
        /// </summary>
        private static object syncRoot;

        /// <summary>
        /// Polls per second. The loop sleeps 1000 / updateRate ms, so 20 gives 50 ms, and a value
        /// of 0 or less ends the loop at its next check.
        /// </summary>
        private static int updateRate;

        /// <summary>
        /// Set when a learn run finishes, so that the next axis, axis-or-button or wheel run calls
        /// captureBaseline on its first tick.
        /// </summary>
        private static bool needsBaseline;

        /// <summary>
        /// Per-slot reference values for X, Y, Z and the three rotation axes. A learn method counts
        /// an axis as moved only when its scaled reading leaves reference ± learnThreshold.
        /// </summary>
        private static double[] sXa;

        private static double[] sYa;

        private static double[] sZa;

        private static double[] sXr;

        private static double[] sYr;

        private static double[] sZr;

        /// <summary>
        /// Accumulated wheel angle in degrees per wheel label. It is not wrapped to 0–360, so
        /// several turns keep adding up, and SetWheelValue can preset it.
        /// </summary>
        private static Dictionary<string, double> wheelState;

        /// <summary>
        /// Button codes handed out by DequeueButton in arrival order.
        /// </summary>
        private static Queue<int> buttonQueue;

        /// <summary>
        /// Label found by the current learn run. An empty string means nothing has been found yet,
        /// and the loop compares against "" to decide when a run ends.
        /// </summary>
        private static string learnedLabel;

        /// <summary>
        /// Scaled axis reading at the moment an axis was learned.
        /// </summary>
        private static double learnedValue;

        /// <summary>
        /// What the worker loop watches for on each tick; read and written through CurrentMode.
        /// </summary>
        private static LearnMode learnMode;

        /// <summary>
        /// Every wheel label registered by TryGetValue.
        /// </summary>
        private static List<string> wheelLabels;

        /// <summary>
        /// Becomes true only after init's refresh succeeded and the loop was attached. Until then
        /// TryGetValue returns false and Dispose skips the native cleanup.
        /// </summary>
        private static bool initialized;

        /// <summary>
        /// Each native function is imported twice under the same entry point, once per library
        /// bitness. The static constructor calls only the pair that matches the process, and
        /// requires this check to return 1 before it binds any other entry point.
        /// </summary>
        [DllImport("ftgp32.dll", EntryPoint = "checkGamepadDll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CheckGamepadDll_32();

        [DllImport("ftgp64.dll", EntryPoint = "checkGamepadDll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CheckGamepadDll_64();

        [DllImport("ftgp32.dll", EntryPoint = "getControllersData", CallingConvention = CallingConvention.Cdecl)]
        private unsafe static extern int GetControllersData_32(out ControllerData* data, ref int count, IntPtr wndHnd, int cDataSize);

        [DllImport("ftgp64.dll", EntryPoint = "getControllersData", CallingConvention = CallingConvention.Cdecl)]
        private unsafe static extern int GetControllersData_64(out ControllerData* data, ref int count, IntPtr wndHnd, int cDataSize);

        [DllImport("ftgp32.dll", EntryPoint = "updateControllersData", CallingConvention = CallingConvention.Cdecl)]
        private static extern int UpdateControllersData_32();

        [DllImport("ftgp64.dll", EntryPoint = "updateControllersData", CallingConvention = CallingConvention.Cdecl)]
        private static extern int UpdateControllersData_64();

        [DllImport("ftgp32.dll", EntryPoint = "setVibration", CallingConvention = CallingConvention.Cdecl)]
        private static extern int SetVibration_32(int controllerIndex, int forceLeft, int forceRight);

        [DllImport("ftgp64.dll", EntryPoint = "setVibration", CallingConvention = CallingConvention.Cdecl)]
        private static extern int SetVibration_64(int controllerIndex, int forceLeft, int forceRight);

        [DllImport("ftgp32.dll", EntryPoint = "deleteDirectInput", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DeleteDirectInput_32();

        [DllImport("ftgp64.dll", EntryPoint = "deleteDirectInput", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DeleteDirectInput_64();

        /// <summary>
        /// Does nothing once initialized. Otherwise it runs the native setup and enumeration with
        /// the working directory switched to SharedResources.exportPath, then restores it. The loop
        /// is attached only when refreshControllers succeeds. When it fails, initialized stays
        /// false, so the next Start comes back here and tries again.
        /// </summary>
        private static void init()
        {
            if (initialized) return;
            string currentDirectory = Directory.GetCurrentDirectory();

            Directory.SetCurrentDirectory(SharedResources.exportPath);
            // Passes the process main window handle to the other init overload before devices are
            // enumerated.
            init(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
            if (refreshControllers())
            {
                // Polling loop, one tick per 1000 / updateRate ms. The device update and the learn
                // step both run inside the lock, so public callers never see a half-finished tick.
                worker.DoWork += delegate {
                    while (updateRate > 0 && !worker.CancellationPending)
                    {
                        lock (syncRoot)
                        {
                            updateControllers();
                            // Learn step. Each kind of run ends by switching to Learned once a
                            // non-empty label comes back; Learned, and any mode without a case,
                            // does no work here.
                            switch (CurrentMode)
                            {
                                case LearnMode.Axis:
                                    // On the first tick of a run the reference state is taken.
                                    // Clearing needsBaseline keeps later ticks of the same run
                                    // from taking it again.
                                    if (needsBaseline)
                                    {
                                        captureBaseline();
                                        needsBaseline = false;
                                    }
                                    LearnedLabel = learnAxis();
                                    if (!(learnedLabel == ""))
                                    {
                                        CurrentMode = LearnMode.Learned;
                                        // Arms the next run to start from a fresh reference.
                                        needsBaseline = true;
                                    }
                                    break;
                                case LearnMode.AxisOrButton:
                                    if (needsBaseline)
                                    {
                                        captureBaseline();
                                        needsBaseline = false;
                                    }
                                    // Writes the field rather than the property. The code is
                                    // already inside the lock, so the effect is the same.
                                    learnedLabel = learnAxisOrButton();
                                    if (!(learnedLabel == ""))
                                    {
                                        CurrentMode = LearnMode.Learned;
                                        needsBaseline = true;
                                    }
                                    break;
                                // Buttons are compared against no reference, so no baseline is
                                // taken and needsBaseline is left unchanged.
                                case LearnMode.Button:
                                    LearnedLabel = learnButton();
                                    if (!(learnedLabel == ""))
                                    {
                                        CurrentMode = LearnMode.Learned;
                                    }
                                    break;
                                case LearnMode.Wheel:
                                    if (needsBaseline)
                                    {
                                        captureBaseline();
                                        needsBaseline = false;
                                    }
                                    LearnedLabel = learnWheel();
                                    if (!(learnedLabel == ""))
                                    {
                                        CurrentMode = LearnMode.Learned;
                                        needsBaseline = true;
                                    }
                                    break;
                            }
                        }
                        // Sleeps outside the lock, so public callers can take it between ticks.
                        Thread.Sleep(1000 / updateRate);
                    }
                };
                worker.RunWorkerCompleted += delegate {
                };
                // CancelAsync in Stop depends on this flag. Without it the call throws, and Stop's
                // catch would swallow the exception while the loop keeps running.
                worker.WorkerSupportsCancellation = true;
                initialized = true;
            }
            Directory.SetCurrentDirectory(currentDirectory);
        }

        /// <summary>
        /// Re-enumerates devices and keeps each physical device in the same slot across calls, so a
        /// label like "1.X" keeps naming the same device. Returns true when the native call
        /// returned 0, and false on any exception, including a null delegate when the native
        /// library was not bound.
        /// </summary>
        private unsafe static bool refreshControllers()
        {

            for (int i = 0; i < maxControllers; i++)
            {
                baseline[i].valid = -1;
            }

            try
            {
                for (int i2 = 0; i2 < maxControllers; i2++)
                {
                    controllerMap[i2] = -1;
                }

                // The count goes in as the capacity, 12, and comes back as the number of entries
                // in dataCPP.
                controllerCount = maxControllers;
                var ret = getControllersData(out dataCPP, ref controllerCount, windowHandle, Marshal.SizeOf(typeof(ControllerData)));

                List<int> list = new List<int>();


                // Every slot in use is demoted to 0, so a slot still at 0 after matching belongs
                // to a device that was not reported this time. Slots at -1 stay free.
                for (int i3 = 0; i3 < maxControllers; i3++)
                {
                    controllerMap[i3] = -1;
                    if (controllers[i3].valid != -1)
                    {
                        controllers[i3].valid = 0;
                    }
                }

                // First pass: a reported device that isSameController pairs with an existing slot
                // goes back into that slot and overwrites it with fresh data. The rest wait in
                // list.
                for (int i3 = 0; i3 < controllerCount; i3++)
                {
                    bool flag = false;
                    for (int j = 0; j < maxControllers; j++)
                    {
                        if (isSameController(dataCPP[i3], controllers[j]))
                        {
                            controllerMap[i3] = j;
                            controllers[j] = dataCPP[i3];
                            flag = true;
                            break;
                        }
                    }

                    if (!flag)
                    {
                        list.Add(i3);
                    }
                }

                // Second pass for unmatched devices: a never-used slot (-1) is taken first, and
                // only when none is left is a slot at 0 reused. With no slot of either kind, the
                // device stays at map -1. Example: slots 0 and 1 hold devices A and B, and the
                // native side reports B and a new C. B returns to slot 1, slot 0 drops to 0, and C
                // takes slot 2 if it is -1, otherwise slot 0.
                foreach (int item in list)
                {
                    bool flag = false;
                    for (int k = 0; k < maxControllers; k++)
                    {
                        if (controllers[k].valid == -1)
                        {
                            controllerMap[item] = k;
                            controllers[k] = dataCPP[item];
                            flag = true;
                            break;
                        }
                    }

                    if (!flag)
                    {
                        for (int l = 0; l < maxControllers; l++)
                        {
                            if (controllers[l].valid == 0)
                            {
                                controllerMap[item] = l;
                                controllers[l] = dataCPP[item];
                                flag = true;
                                break;
                            }
                        }
                    }
                }

                return ret == 0;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Button label "controller.button", e.g. (2, 7) gives "2.7".
        /// </summary>
        private static string makeLabel(int controllerNumber, int buttonNumber)
        {
            return controllerNumber + "." + buttonNumber;
        }

        private static string makeLabel(int controllerNumber, GamepadAxis axis)
        {
            return makeLabel(controllerNumber, axis, GamepadAxis.None);
        }

        /// <summary>
        /// Axis and wheel labels: (0, X, None) gives "0.X" and (1, X, Y) gives "1.Wheel.X.Y", while
        /// a None first axis gives "". These are the forms labelRegex parses back, and wheel labels
        /// double as keys in wheelState.
        /// </summary>
        private static string makeLabel(int controllerNumber, GamepadAxis axis1, GamepadAxis axis2)
        {
            if (axis1 == GamepadAxis.None)
            {
                return "";
            }

            if (axis2 == GamepadAxis.None)
            {
                return controllerNumber + "." + axis1.ToString();
            }

            return controllerNumber + ".Wheel." + axis1.ToString() + "." + axis2.ToString();
        }

        /// <summary>
        /// Turns a two-axis stick into an unbounded steering angle in degrees, stored per label in
        /// wheelState. Each call adds the signed step from the stored angle to the stick's current
        /// direction, so turning past a full circle keeps counting. Returns false for an unusable
        /// slot, an unreadable axis or any exception; otherwise it returns true with val set to the
        /// stored angle.
        /// </summary>
        private static bool getWheelValue(int controllerNumber, GamepadAxis axis1, GamepadAxis axis2, out double val)
        {
            val = 0;
            try
            {
                // Rejects slot numbers outside 0..maxControllers-1 and slots that are not
                // currently valid.
                if (controllerNumber < 0 || controllerNumber >= maxControllers || controllers[controllerNumber].valid != 1)
                {
                    return false;
                }

                string key = makeLabel(controllerNumber, axis1, axis2);
                // The first call for a pair starts at 0 unless a value was preset.
                if (!wheelState.ContainsKey(key))
                {
                    wheelState.Add(key, 0);
                }

                double w = wheelState[key];
                double val2;
                double val3;
                if (!getAxisValue(controllerNumber, axis1, out val2) || !getAxisValue(controllerNumber, axis2, out val3))
                {
                    return false;
                }

                // With both axes inside the dead zone, the stored angle is returned unchanged,
                // e.g. for a reading of (0.2, -0.1).
                if (0 - wheelDeadZone < val2 && val2 < wheelDeadZone && 0.0 - wheelDeadZone < val3 && val3 < wheelDeadZone)
                {
                    val = w;
                    return true;
                }

                // Current direction in degrees minus the stored angle. The constant is 5π/2, i.e.
                // 450°, which keeps the sum positive before the first % 360 and shifts the Atan2
                // direction by 90°: x 1, y 0 gives 0° + 450° → 90°, and x 0, y 1 gives 540° →
                // 180°. C# % keeps the sign of the left operand, so the result can be negative.
                // Example: stored 350, stick at 10° gives (10 - 350) % 360 = -340.
                double num2 = ((Math.Atan2(val3, val2) + 7.853981633974483) * 180.0 / Math.PI % 360.0 - w % 360.0) % 360.0;
                // A step of 175° to 185° is not applied; the stored angle is returned as it is.
                if (num2 >= 175 && num2 <= 185)
                {
                    val = w;
                    return true;
                }

                // Brings a negative step back into range: -340 + 360 = 20.
                if (num2 < -180.0)
                {
                    while (num2 < -180.0)
                    {
                        num2 += 360.0;
                    }
                }

                // A step above 180 is taken the other way. Example: stored 10, stick at 350 gives
                // 340, so the angle moves by -(360 - 340) = -20, to -10. Otherwise the step is
                // added: stored 350 plus 20 becomes 370, which is kept unwrapped.
                if (num2 > 180.0)
                {
                    w -= 360.0 - num2;
                }
                else
                {
                    w += num2;
                }

                wheelState[key] = w;
                val = w;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Form that takes both axes as ints and casts them straight to GamepadAxis.
        /// </summary>
        private static bool getWheelValue(int controllerNumber, int axis1, int axis2, out double val)
        {
            GamepadAxis axis3 = (GamepadAxis)axis1;
            GamepadAxis axis4 = (GamepadAxis)axis2;
            return getWheelValue(controllerNumber, axis3, axis4, out val);
        }

        /// <summary>
        /// Scaled current reading minus scaled baseline for one axis: raw 6000 with baseline 1000
        /// gives 0.6 - 0.1 = 0.5. An invalid slot, an axis outside the six, or a caught index error
        /// all give 0.0, which callers cannot tell apart from no movement.
        /// </summary>
        private static double getAxisDelta(int controllerNumber, GamepadAxis axis)
        {
            try
            {
                if (controllers[controllerNumber].valid != 1)
                {
                    return 0.0;
                }

                switch (axis)
                {
                    case GamepadAxis.X:
                        return controllers[controllerNumber].axisX / axisScale - baseline[controllerNumber].axisX / axisScale;
                    case GamepadAxis.Y:
                        return controllers[controllerNumber].axisY / axisScale - baseline[controllerNumber].axisY / axisScale;
                    case GamepadAxis.Z:
                        return controllers[controllerNumber].axisZ / axisScale - baseline[controllerNumber].axisZ / axisScale;
                    case GamepadAxis.XR:
                        return controllers[controllerNumber].axisXR / axisScale - baseline[controllerNumber].axisXR / axisScale;
                    case GamepadAxis.YR:
                        return controllers[controllerNumber].axisYR / axisScale - baseline[controllerNumber].axisYR / axisScale;
                    case GamepadAxis.ZR:
                        return controllers[controllerNumber].axisZR / axisScale - baseline[controllerNumber].axisZR / axisScale;
                    default:
                        return 0.0;
                }
            }
            catch
            {
            }

            return 0.0;
        }

        /// <summary>
        /// The GetVal binding that TryGetValue creates for axis labels is invoked with the axis as
        /// an int.
        /// </summary>
        private static bool getAxisValue(int controllerNumber, int axisInt, out double val)
        {
            return getAxisValue(controllerNumber, (GamepadAxis)axisInt, out val);
        }

        /// <summary>
        /// Scaled reading of one axis, e.g. raw -10000 gives -1.0. Returns false with val at 0.0
        /// for a slot that is not valid, for an axis value other than the six, or for an
        /// out-of-range slot, whose exception is caught.
        /// </summary>
        private static bool getAxisValue(int controllerNumber, GamepadAxis axis, out double val)
        {
            val = 0.0;
            try
            {
                if (controllers[controllerNumber].valid != 1)
                {
                    return false;
                }

                switch (axis)
                {
                    case GamepadAxis.X:
                        val = controllers[controllerNumber].axisX / axisScale;
                        return true;
                    case GamepadAxis.Y:
                        val = controllers[controllerNumber].axisY / axisScale;
                        return true;
                    case GamepadAxis.Z:
                        val = controllers[controllerNumber].axisZ / axisScale;
                        return true;
                    case GamepadAxis.XR:
                        val = controllers[controllerNumber].axisXR / axisScale;
                        return true;
                    case GamepadAxis.YR:
                        val = controllers[controllerNumber].axisYR / axisScale;
                        return true;
                    case GamepadAxis.ZR:
                        val = controllers[controllerNumber].axisZR / axisScale;
                        return true;
                    default:
                        return false;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Unchecked scaled reads of single axes: they make no validity test, and an out-of-range
        /// slot number throws.
        /// </summary>
        private static double getX(int controllerNumber)
        {
            return controllers[controllerNumber].axisX / axisScale;
        }

        private static double getY(int controllerNumber)
        {
            return controllers[controllerNumber].axisY / axisScale;
        }

        private static double getZ(int controllerNumber)
        {
            return controllers[controllerNumber].axisZ / axisScale;
        }

        private static double getXR(int controllerNumber)
        {
            return controllers[controllerNumber].axisXR / axisScale;
        }

        private static double getYR(int controllerNumber)
        {
            return controllers[controllerNumber].axisYR / axisScale;
        }

        private static double getZR(int controllerNumber)
        {
            return controllers[controllerNumber].axisZR / axisScale;
        }

        /// <summary>
        /// Clears needsBaseline. The worker loop calls it on the first tick of each axis,
        /// axis-or-button or wheel run.
        /// </summary>
        private static void captureBaseline()
        {
            needsBaseline = false;
        }

        /// <summary>
        /// Looks over all valid slots for the single axis that has left its reference by more than
        /// 0.75. Exactly one such axis gives its label, e.g. "0.Y", with its reading stored in
        /// learnedValue. Two or more moved axes, even on different controllers, give "", and so
        /// does no movement, so the run keeps waiting.
        /// </summary>
        private static string learnAxis()
        {
            try
            {
                learnThreshold = 0.75;
                int resXYZRindex = -1;
                GamepadAxis whichResXYZR = GamepadAxis.X;
                for (int i = 0; i < maxControllers; i++)
                {
                    if (controllers[i].valid != 1)
                    {
                        continue;
                    }

                    // Enum.GetValues walks every GamepadAxis value; only the six axis cases do any
                    // work, and others such as None pass through the switch.
                    foreach (GamepadAxis axis in Enum.GetValues(typeof(GamepadAxis)))
                    {
                        double val;
                        switch (axis)
                        {
                            case GamepadAxis.X:
                                getAxisValue(i, axis, out val);
                                // A reading still inside reference ± threshold has not moved. With
                                // reference 0 and threshold 0.75, a reading of 0.5 stays unmoved,
                                // while 0.8 or -0.8 counts as moved.
                                if (!(sXa[i] + learnThreshold < val) && !(sXa[i] - learnThreshold > val))
                                {
                                    break;
                                }

                                if (resXYZRindex == -1)
                                {
                                    resXYZRindex = i;
                                    whichResXYZR = axis;
                                    learnedValue = val;
                                    break;
                                }

                                // A second moved axis makes the result ambiguous, so the whole
                                // scan ends with "".
                                return "";
                            case GamepadAxis.Y:
                                getAxisValue(i, axis, out val);
                                if (!(sYa[i] + learnThreshold < val) && !(sYa[i] - learnThreshold > val))
                                {
                                    break;
                                }

                                if (resXYZRindex == -1)
                                {
                                    resXYZRindex = i;
                                    whichResXYZR = axis;
                                    learnedValue = val;
                                    break;
                                }

                                return "";
                            case GamepadAxis.Z:
                                getAxisValue(i, axis, out val);
                                if (!(sZa[i] + learnThreshold < val) && !(sZa[i] - learnThreshold > val))
                                {
                                    break;
                                }

                                if (resXYZRindex == -1)
                                {
                                    resXYZRindex = i;
                                    whichResXYZR = axis;
                                    learnedValue = val;
                                    break;
                                }

                                return "";
                            case GamepadAxis.XR:
                                getAxisValue(i, axis, out val);
                                if (!(sXr[i] + learnThreshold < val) && !(sXr[i] - learnThreshold > val))
                                {
                                    break;
                                }

                                if (resXYZRindex == -1)
                                {
                                    resXYZRindex = i;
                                    whichResXYZR = axis;
                                    learnedValue = val;
                                    break;
                                }

                                return "";
                            case GamepadAxis.YR:
                                getAxisValue(i, axis, out val);
                                if (!(sYr[i] + learnThreshold < val) && !(sYr[i] - learnThreshold > val))
                                {
                                    break;
                                }

                                if (resXYZRindex == -1)
                                {
                                    resXYZRindex = i;
                                    whichResXYZR = axis;
                                    learnedValue = val;
                                    break;
                                }

                                return "";
                            case GamepadAxis.ZR:
                                getAxisValue(i, axis, out val);
                                if (!(sZr[i] + learnThreshold < val) && !(sZr[i] - learnThreshold > val))
                                {
                                    break;
                                }

                                if (resXYZRindex == -1)
                                {
                                    resXYZRindex = i;
                                    whichResXYZR = axis;
                                    learnedValue = val;
                                    break;
                                }

                                return "";
                        }
                    }
                }

                // needsBaseline is raised here as well as in the loop.
                if (resXYZRindex != -1)
                {
                    needsBaseline = true;
                    return makeLabel(resXYZRindex, whichResXYZR);
                }

                return "";
            }
            catch
            {
            }

            return "";
        }

        /// <summary>
        /// Returns "slot.button" when exactly one button is down across all valid slots, e.g.
        /// "3.5". Two buttons on one slot, one button on each of two slots, or no button at all
        /// give "". getPressedButtons supplies the list for each slot.
        /// </summary>
        private static string learnButton()
        {
            try
            {
                int index = -1;
                int buttonIndex = -1;

                for (int i = 0; i < maxControllers; i++)
                {
                    if (controllers[i].valid == 1)
                    {
                        List<int> buttonList = getPressedButtons(i);
                        if (buttonList != null && buttonList.Count != 0)
                        {
                            // A single button on this slot is accepted only if no earlier slot
                            // already had one.
                            if (buttonList.Count <= 1)
                            {
                                if (index != -1 && buttonIndex != -1)
                                {
                                    return "";
                                }

                                index = i;
                                buttonIndex = buttonList[0];
                                continue;
                            }

                            return "";
                        }
                    }
                }

                if (index != -1)
                {
                    return makeLabel(index, buttonIndex);
                }
            }
            catch
            {
            }

            return "";
        }

        /// <summary>
        /// Does the work of learnButton and learnAxis in one scan: exactly one pressed button or
        /// exactly one moved axis yields its label. A button and an axis, two buttons, or two axes
        /// give "" in most orders. Threshold is whatever learnThreshold was last set to.
        /// </summary>
        private static string learnAxisOrButton()
        {
            int index = -1;
            int buttonIndex = -1;
            GamepadAxis whichResXYZR = GamepadAxis.X;
            // Reset, so a learned button reports 0.0 as its value.
            learnedValue = 0.0;
            for (int i = 0; i < maxControllers; i++)
            {
                if (controllers[i].valid != 1)
                {
                    continue;
                }

                List<int> buttonList = getPressedButtons(i);
                if (buttonList != null && buttonList.Count != 0)
                {
                    if (buttonList.Count <= 1)
                    {
                        if (index != -1 && buttonIndex != -1)
                        {
                            return "";
                        }

                        index = i;
                        buttonIndex = buttonList[0];
                    }
                    else
                    {
                        return "";
                    }
                }

                foreach (GamepadAxis axis in Enum.GetValues(typeof(GamepadAxis)))
                {
                    double val;
                    switch (axis)
                    {
                        case GamepadAxis.X:
                            getAxisValue(i, axis, out val);
                            if (!(sXa[i] + learnThreshold < val) && !(sXa[i] - learnThreshold > val))
                            {
                                break;
                            }

                            // Any earlier find, button or axis, makes this axis ambiguous.
                            if (index == -1)
                            {
                                index = i;
                                whichResXYZR = axis;
                                learnedValue = val;
                                break;
                            }

                            return "";
                        case GamepadAxis.Y:
                            getAxisValue(i, axis, out val);
                            if (!(sYa[i] + learnThreshold < val) && !(sYa[i] - learnThreshold > val))
                            {
                                break;
                            }

                            if (index == -1)
                            {
                                index = i;
                                whichResXYZR = axis;
                                learnedValue = val;
                                break;
                            }

                            return "";
                        case GamepadAxis.Z:
                            getAxisValue(i, axis, out val);
                            if (!(sZa[i] + learnThreshold < val) && !(sZa[i] - learnThreshold > val))
                            {
                                break;
                            }

                            if (index == -1)
                            {
                                index = i;
                                whichResXYZR = axis;
                                learnedValue = val;
                                break;
                            }

                            return "";
                        case GamepadAxis.XR:
                            getAxisValue(i, axis, out val);
                            if (!(sXr[i] + learnThreshold < val) && !(sXr[i] - learnThreshold > val))
                            {
                                break;
                            }

                            if (index == -1)
                            {
                                index = i;
                                whichResXYZR = axis;
                                learnedValue = val;
                                break;
                            }

                            return "";
                        case GamepadAxis.YR:
                            getAxisValue(i, axis, out val);
                            if (!(sYr[i] + learnThreshold < val) && !(sYr[i] - learnThreshold > val))
                            {
                                break;
                            }

                            if (index == -1)
                            {
                                index = i;
                                whichResXYZR = axis;
                                learnedValue = val;
                                break;
                            }

                            return "";
                        case GamepadAxis.ZR:
                            getAxisValue(i, axis, out val);
                            if (!(sZr[i] + learnThreshold < val) && !(sZr[i] - learnThreshold > val))
                            {
                                break;
                            }

                            if (index == -1)
                            {
                                index = i;
                                whichResXYZR = axis;
                                learnedValue = val;
                                break;
                            }

                            return "";
                    }
                }
            }

            // When a button was recorded, its label is returned; otherwise the axis kept in
            // whichResXYZR is used.
            if (index != -1)
            {
                needsBaseline = true;
                if (buttonIndex != -1)
                {
                    return makeLabel(index, buttonIndex);
                }

                return makeLabel(index, whichResXYZR);
            }

            return "";
        }

        /// <summary>
        /// Looks for two axes that have both left their reference by more than 0.5 and returns them
        /// as a wheel label with the lower-valued axis first, e.g. "0.Wheel.X.Y". A third moved
        /// axis gives "", and so do fewer than two. The slot number comes from the first moved axis
        /// found.
        /// </summary>
        private static string learnWheel()
        {
            try
            {
                bool bOne = false;
                bool bTwo = false;
                int index = -1;
                learnThreshold = 0.5;
                GamepadAxis ax1 = GamepadAxis.X;
                GamepadAxis ax2 = GamepadAxis.X;
                for (int i = 0; i < maxControllers; i++)
                {
                    if (controllers[i].valid != 1)
                    {
                        continue;
                    }

                    foreach (GamepadAxis axis in Enum.GetValues(typeof(GamepadAxis)))
                    {
                        double val;
                        switch (axis)
                        {
                            case GamepadAxis.X:
                                if (!getAxisValue(i, axis, out val))
                                {
                                    break;
                                }

                                if (sXa[i] + learnThreshold < val || sXa[i] - learnThreshold > val)
                                {
                                    if (index == -1)
                                    {
                                        index = i;
                                    }

                                    // The first moved axis goes to ax1. This break leaves only the
                                    // switch, so scanning continues with the next axis.
                                    if (!bOne)
                                    {
                                        ax1 = axis;
                                        bOne = true;
                                        break;
                                    }

                                    // A third moved axis ends the scan with "".
                                    if (bTwo)
                                    {
                                        return "";
                                    }

                                    ax2 = axis;
                                    bTwo = true;
                                }

                                break;
                            case GamepadAxis.Y:
                                if (!getAxisValue(i, axis, out val))
                                {
                                    break;
                                }

                                if (sYa[i] + learnThreshold < val || sYa[i] - learnThreshold > val)
                                {
                                    if (index == -1)
                                    {
                                        index = i;
                                    }

                                    if (!bOne)
                                    {
                                        ax1 = axis;
                                        bOne = true;
                                        break;
                                    }

                                    if (bTwo)
                                    {
                                        return "";
                                    }

                                    ax2 = axis;
                                    bTwo = true;
                                }

                                break;
                            case GamepadAxis.Z:
                                if (!getAxisValue(i, axis, out val))
                                {
                                    break;
                                }

                                if (sZa[i] + learnThreshold < val || sZa[i] - learnThreshold > val)
                                {
                                    if (index == -1)
                                    {
                                        index = i;
                                    }

                                    if (!bOne)
                                    {
                                        ax1 = axis;
                                        bOne = true;
                                        break;
                                    }

                                    if (bTwo)
                                    {
                                        return "";
                                    }

                                    ax2 = axis;
                                    bTwo = true;
                                }

                                break;
                            case GamepadAxis.XR:
                                if (!getAxisValue(i, axis, out val))
                                {
                                    break;
                                }

                                if (sXr[i] + learnThreshold < val || sXr[i] - learnThreshold > val)
                                {
                                    if (index == -1)
                                    {
                                        index = i;
                                    }

                                    if (!bOne)
                                    {
                                        ax1 = axis;
                                        bOne = true;
                                        break;
                                    }

                                    if (bTwo)
                                    {
                                        return "";
                                    }

                                    ax2 = axis;
                                    bTwo = true;
                                }

                                break;
                            case GamepadAxis.YR:
                                if (!getAxisValue(i, axis, out val))
                                {
                                    break;
                                }

                                if (sYr[i] + learnThreshold < val || sYr[i] - learnThreshold > val)
                                {
                                    if (index == -1)
                                    {
                                        index = i;
                                    }

                                    if (!bOne)
                                    {
                                        ax1 = axis;
                                        bOne = true;
                                        break;
                                    }

                                    if (bTwo)
                                    {
                                        return "";
                                    }

                                    ax2 = axis;
                                    bTwo = true;
                                }

                                break;
                            case GamepadAxis.ZR:
                                if (!getAxisValue(i, axis, out val))
                                {
                                    break;
                                }

                                if (sZr[i] + learnThreshold < val || sZr[i] - learnThreshold > val)
                                {
                                    if (index == -1)
                                    {
                                        index = i;
                                    }

                                    if (!bOne)
                                    {
                                        ax1 = axis;
                                        bOne = true;
                                        break;
                                    }

                                    if (bTwo)
                                    {
                                        return "";
                                    }

                                    ax2 = axis;
                                    bTwo = true;
                                }

                                break;
                        }

                        // Once both axes are found, scanning of this slot's axes stops. The outer
                        // loop still visits later slots, where any further moved axis returns "".
                        if (bOne & bTwo)
                        {
                            break;
                        }
                    }
                }

                if (index != -1 && bOne & bTwo)
                {
                    // Orders the pair by numeric value, so the same two axes always give the same
                    // label: ax1 4 and ax2 1 become 1 and 4.
                    int a1 = (int)ax1;
                    int a2 = (int)ax2;
                    if (a2 < a1)
                    {
                        ax1 = (GamepadAxis)a2;
                        ax2 = (GamepadAxis)a1;
                    }

                    needsBaseline = true;
                    return makeLabel(index, ax1, ax2);
                }

                return "";
            }
            catch
            {
            }

            return "";
        }

        /// <summary>
        /// Copies UTF-16 code units from a fixed native buffer up to size units or the first zero,
        /// whichever comes first. A buffer with no zero in range yields exactly size characters.
        /// </summary>
        private unsafe static string readString(ushort* p, int size)
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < size && p[i] != 0; i++)
            {
                stringBuilder.Append((char)p[i]);
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Setting it starts a learn run of that kind on the next tick. The loop sets it to Learned
        /// when a run finds a label.
        /// </summary>
        public static LearnMode CurrentMode
        {
            get
            {
                lock (syncRoot)
                {
                    return learnMode;
                }
            }
            set
            {
                lock (syncRoot)
                {
                    learnMode = value;
                }
            }
        }

        /// <summary>
        /// Written on every tick of a button, axis or wheel run, so it reads "" while the run is
        /// still waiting and holds the found label once CurrentMode turns to Learned.
        /// </summary>
        public static string LearnedLabel
        {
            get
            {
                lock (syncRoot)
                {
                    return learnedLabel;
                }
            }
            private set
            {
                lock (syncRoot)
                {
                    learnedLabel = value;
                }
            }
        }

        /// <summary>
        /// Reading of the learned axis; it is 0.0 after an axis-or-button run that found a button.
        /// </summary>
        public static double LearnedValue
        {
            get
            {
                lock (syncRoot)
                {
                    return learnedValue;
                }
            }
            private set
            {
                lock (syncRoot)
                {
                    learnedValue = value;
                }
            }
        }

        /// <summary>
        /// Starts with the last rate set, which is 20 until changed.
        /// </summary>
        public static int Start()
        {
            return Start(updateRate);
        }

        /// <summary>
        /// Sets the poll rate and, when the loop is not running, runs init and starts it. Calling
        /// it while the loop runs only changes the rate for the next sleep. init runs inside the
        /// lock, so no public call can interleave with enumeration. Returns the device count from
        /// the last enumeration, or 0 when anything throws.
        /// </summary>
        public static int Start(int updateRate)
        {
            try
            {
                lock (syncRoot)
                {
                    CustomGamepad.updateRate = updateRate;
                    if (!worker.IsBusy)
                    {
                        init();
                        worker.RunWorkerAsync();
                    }

                    return controllerCount;
                }
            }
            catch (Exception)
            {
            }

            return 0;
        }

        /// <summary>
        /// Only requests cancellation. The loop notices at its next condition check, after the
        /// current sleep. A later Start skips init, since initialized stays true, and reuses the
        /// handler already attached.
        /// </summary>
        public static void Stop()
        {
            try
            {
                if (worker.IsBusy)
                {
                    worker.CancelAsync();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Releases the native side only when init succeeded. It does not stop the worker loop.
        /// </summary>
        public static void Dispose()
        {
            try
            {
                if (initialized)
                {
                    deleteDirectInput();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads a value by label. The first read of a label parses it with labelRegex, binds it to
        /// a button, axis or wheel reader and caches the binding in labelDic; later reads use the
        /// cache. Returns false before initialization, for text labelRegex cannot match, and for
        /// failed reads.
        /// </summary>
        public static bool TryGetValue(string label, out double val)
        {
            val = 0.0;
            if (!initialized)
            {
                return false;
            }

            Monitor.Enter(syncRoot);
            try
            {
                int result;
                if (labelDic.ContainsKey(label))
                {
                    LabelBinding binding = labelDic[label];
                    // An axis2 of -1 marks a single button or axis binding. Anything else is a
                    // wheel, whose value is the stored angle in wheelState rather than a fresh
                    // stick read.
                    if (binding.axis2 == -1)
                    {
                        return binding.getValue(binding.controllerNumber, binding.index, out val);
                    }

                    val = wheelState[label];
                    return true;
                }

                // Match is not anchored, so the label only has to contain a matching part, while
                // the cache key is still the full text.
                Match match = labelRegex.Match(label);
                if (!match.Success)
                {
                    return false;
                }

                if (!int.TryParse(match.Groups["controllerNumber"].Value, out result))
                {
                    return false;
                }

                // Button labels, e.g. "2.14" for controller 2, button 14.
                if (match.Groups["buttonNumber"].Success)
                {
                    int result2;
                    if (!int.TryParse(match.Groups["buttonNumber"].Value, out result2))
                    {
                        return false;
                    }

                    labelDic.Add(label, new LabelBinding(result, result2, new GetVal(getButtonValue)));
                    return getButtonValue(result, result2, out val);
                }

                if (match.Groups["povButtonNumber"].Success)
                {
                    int result3;
                    if (!int.TryParse(match.Groups["povButtonNumber"].Value, out result3))
                    {
                        return false;
                    }

                    labelDic.Add(label, new LabelBinding(result, result3, new GetVal(getButtonValue)));
                    return getButtonValue(result, result3, out val);
                }

                // Axis labels, e.g. "0.XR". The pattern lists XR, YR and ZR before X, Y and Z, so
                // "0.XR" captures XR and not X.
                if (match.Groups["axis"].Success)
                {
                    try
                    {
                        // The binding is cached before the first read, so a failed first read
                        // still leaves it in labelDic.
                        GamepadAxis axis = (GamepadAxis)Enum.Parse(typeof(GamepadAxis), match.Groups["axis"].Value);
                        labelDic.Add(label, new LabelBinding(result, (int)axis, new GetVal(getAxisValue)));
                        if (!labelDic[label].getValue(result, (int)axis, out val))
                        {
                            return false;
                        }

                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }

                // Wheel labels, e.g. "1.Wheel.X.Y".
                if (match.Groups["axis1"].Success && match.Groups["axis2"].Success)
                {
                    GamepadAxis axis1 = (GamepadAxis)Enum.Parse(typeof(GamepadAxis), match.Groups["axis1"].Value);
                    GamepadAxis axis2 = (GamepadAxis)Enum.Parse(typeof(GamepadAxis), match.Groups["axis2"].Value);
                    // A wheel label is registered with an angle of 0, unless an angle was already
                    // preset, and reports that angle on this first read.
                    labelDic.Add(label, new LabelBinding(result, (int)axis1, (int)axis2, new GetWheel(getWheelValue)));
                    if (!wheelState.ContainsKey(label))
                    {
                        wheelState.Add(label, 0.0);
                    }
                    // Also recorded in wheelLabels.
                    wheelLabels.Add(label);
                    val = wheelState[label];
                    return true;
                }
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }

            return false;
        }

        /// <summary>
        /// Overwrites a known wheel angle, or presets one for a wheel-form label not seen yet, so
        /// that TryGetValue's first read reports it. Labels that are not in wheel form are refused
        /// with false.
        /// </summary>
        public static bool SetWheelValue(string label, double value)
        {
            Monitor.Enter(syncRoot);
            try
            {
                if (wheelState.ContainsKey(label))
                {
                    wheelState[label] = value;
                    return true;
                }

                Match match = labelRegex.Match(label);
                if (!match.Success || !match.Groups["axis1"].Success || !match.Groups["axis2"].Success)
                {
                    return false;
                }

                wheelState.Add(label, value);
                return true;
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }
        }

        /// <summary>
        /// Sends rumble forces to the device in slot controllerNumber. Forces are clamped to
        /// -10000..10000, and the native call is skipped when both forces match the last ones sent
        /// in steps of 10. Returns true when the call was skipped or the native side returned 0.
        /// Returns false for a slot outside 0..11 or a slot that holds no reported device.
        /// </summary>
        public static bool SetVibration(int controllerNumber, int forceLeft, int forceRight)
        {
            Monitor.Enter(syncRoot);
            try
            {
                if (controllerNumber >= maxControllers || controllerNumber < 0)
                {
                    return false;
                }

                if (forceLeft < -10000)
                {
                    forceLeft = -10000;
                }
                else if (forceLeft > 10000)
                {
                    forceLeft = 10000;
                }

                if (forceRight < -10000)
                {
                    forceRight = -10000;
                }
                else if (forceRight > 10000)
                {
                    forceRight = 10000;
                }

                // controllerMap goes from native index to slot, so the native index is found by
                // searching for the slot number.
                for (int i = 0; i < maxControllers; i++)
                {
                    if (controllerMap[i] != controllerNumber)
                    {
                        continue;
                    }

                    // Integer division compares in steps of 10. Last 5003 and new 5009 give 500
                    // and 500, so the call is skipped; a new 5010 gives 501 and is sent. Division
                    // truncates toward zero, so -9 and 9 both give 0.
                    if (lastForceLeft[i] / 10 == forceLeft / 10 && lastForceRight[i] / 10 == forceRight / 10)
                    {
                        return true;
                    }

                    // The last-sent forces are stored before the native call, whatever it returns.
                    return setVibration(i, lastForceLeft[i] = forceLeft, lastForceRight[i] = forceRight) == 0;
                }

                return false;
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }
        }

        /// <summary>
        /// Next queued button code, or -1 when the queue is empty.
        /// </summary>
        public static int DequeueButton()
        {
            lock (syncRoot)
            {
                if (buttonQueue.Count == 0)
                {
                    return -1;
                }

                return buttonQueue.Dequeue();
            }
        }

        /// <summary>
        /// Checks the button form with its own pattern, which allows a one-digit controller number
        /// only: "3.12" gives true and "10.1" gives false. A null label makes Regex.Match throw,
        /// which is caught, so the result is false.
        /// </summary>
        public static bool IsButtonLabel(string label)
        {
            try
            {
                Match match = Regex.Match(label, "^\\d\\.[\\d]+$");
                if (match.Groups.Count > 0 && match.Groups[0].ToString() == label)
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Sets the defaults, then binds the native entry points with the working directory
        /// switched to SharedResources.exportPath, restoring it in finally. The library for the
        /// process bitness must load and its check must return 1. Otherwise, or on any exception,
        /// the delegates stay null, so later enumeration fails and the class stays uninitialized.
        /// </summary>
        static unsafe CustomGamepad()
        {
            getControllersData = null;
            updateControllersData = null;
            setVibration = null;
            deleteDirectInput = null;
            maxControllers = 12;
            labelDic = new Dictionary<string, LabelBinding>();
            // Label grammar: a controller number of one or two digits and a dot, followed by a
            // button number of one to three digits, an axis name, or "Wheel." and two axis names.
            // TryGetValue and SetWheelValue test the named groups.
            labelRegex = new Regex("(?<controllerNumber>\\d{1,2})\\.((?<buttonNumber>\\d{1,3})|(?<axis>XR|YR|ZR|X|Y|Z)|Wheel\\.(?<axis1>XR|YR|ZR|X|Y|Z)\\.(?<axis2>XR|YR|ZR|X|Y|Z))");
            axisScale = 10000.0;
            wheelDeadZone = 0.3;
            learnThreshold = 0.3;
            worker = new BackgroundWorker();
            syncRoot = "";
            updateRate = 20;
            needsBaseline = true;
            learnedLabel = "";
            learnedValue = 0.0;
            wheelLabels = new List<string>();
            initialized = false;
            string currentDirectory = Directory.GetCurrentDirectory();
            try
            {
                Directory.SetCurrentDirectory(SharedResources.exportPath);

                // Picks the library matching the process, since a process can only load native
                // code of its own bitness.
                if (Environment.Is64BitProcess)
                {
                    try
                    {
                        // Loading failures such as a missing library surface here as exceptions
                        // and end the binding.
                        if (CheckGamepadDll_64() != 1)
                        {
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    getControllersData = GetControllersData_64;
                    updateControllersData = UpdateControllersData_64;
                    setVibration = SetVibration_64;
                    deleteDirectInput = DeleteDirectInput_64;
                }
                else
                {
                    try
                    {
                        if (CheckGamepadDll_32() != 1)
                        {
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    getControllersData = GetControllersData_32;
                    updateControllersData = UpdateControllersData_32;
                    setVibration = SetVibration_32;
                    deleteDirectInput = DeleteDirectInput_32;
                }
                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                Directory.SetCurrentDirectory(currentDirectory);
            }
        }
    }
}
