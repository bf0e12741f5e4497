/*
 * Lists running processes from a Linux-style /proc file system and wraps each one in a
 * System.Diagnostics.Process. GetAll walks the numeric /proc entries and parses each stat file
 * into a ProcessStat through ReadStat. It takes ProcessName from that stat, or from the command
 * line for Mono-hosted programs. Entries whose stat cannot be read are skipped, and GetByName
 * filters the resulting list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace CodeMeter
{
	internal class ProcessHandle
	{
		private Process process;

		private int id;

		private string processName;

		private ResultCode processState;

		private ProcessHandle(string fileName)
		{
			this.process = Process.Start(fileName);
		}

		private ProcessHandle(int pid)
		{
			this.Id = pid;
			this.process = Process.GetProcessById(pid);
		}

		internal static ProcessHandle Start(string fileName)
		{
			return new ProcessHandle(fileName);
		}

		internal bool HasExited
		{
			get
			{
				return this.process.HasExited;
			}
		}

		internal void Kill()
		{
			this.process.Kill();
		}

		internal static ProcessHandle[] GetByName(string name)
		{
			return GetAll().Where(handle => handle.ProcessName == name).ToArray();
		}

		internal static ProcessHandle[] GetAll()
		{
			List<ProcessHandle> list = new List<ProcessHandle>();
			string[] directories = Directory.GetDirectories("/proc");
			for (int i = 0; i < directories.Length; i++)
			{
				int pid;
				// Only numeric directory names under /proc are process ids, so entries such as
				// "self" are skipped.
				if (!int.TryParse(Path.GetFileName(directories[i]), out pid))
				{
					continue;
				}
				ProcessStat stat = ReadStat(pid);
				if (stat == null)
				{
					continue;
				}
				ProcessHandle handle = new ProcessHandle(stat.Pid);
				handle.ProcessState = stat.State;
				// The stat name field keeps its parentheses, and for a program run under Mono it
				// is "(mono)". In that case the name comes from the file name of the second
				// command-line argument, and the process is skipped if that argument is missing.
				if (stat.Name == "(mono)")
				{
					try
					{
						string[] commandLine = ReadCommandLine(stat.Pid);
						handle.ProcessName = Path.GetFileName(commandLine[1]);
					}
					catch (Exception)
					{
						continue;
					}
				}
				else
				{
					// Trimming turns "(bash)" into "bash".
					handle.ProcessName = stat.Name.Trim(new char[2] { '(', ')' });
				}
				list.Add(handle);
			}
			return list.ToArray();
		}

		private static ProcessStat ReadStat(int pid)
		{
			ProcessStat result = null;
			try
			{
				string path = string.Format("/proc/{0}/stat", pid);
				if (!File.Exists(path))
				{
					return null;
				}
				// Calls Process.GetProcessById, which throws if no process has this id. The catch
				// below turns that into a null result, so the caller skips the entry.
				new ProcessHandle(pid);
				using (StreamReader streamReader = File.OpenText(path))
				{
					result = new ProcessStat(streamReader.ReadToEnd());
				}
			}
			catch (Exception)
			{
				result = null;
			}
			return result;
		}

		private static string[] ReadCommandLine(int pid)
		{
			string[] result = null;
			using (StreamReader streamReader = File.OpenText($"/proc/{pid}/cmdline"))
			{
				// cmdline separates arguments with NUL characters, and new char[1] holds a single
				// '\0'. RemoveEmptyEntries drops the empty piece left by the trailing NUL.
				result = streamReader.ReadToEnd().Split(new char[1], StringSplitOptions.RemoveEmptyEntries);
			}
			return result;
		}

		internal int Id
		{
			get
			{
				return this.id;
			}
			private set
			{
				this.id = value;
			}
		}

		internal string ProcessName
		{
			get
			{
				return this.processName;
			}
			private set
			{
				this.processName = value;
			}
		}

		internal ResultCode ProcessState
		{
			get
			{
				return this.processState;
			}
			private set
			{
				this.processState = value;
			}
		}
	}
}
