/*
 * Parses the text of a /proc/<pid>/stat file by splitting it on spaces. The first field gives Pid,
 * the second gives Name, and the first letter of the third is mapped to a ResultCode state.
 */
using System;

namespace CodeMeter
{
	internal class ProcessStat
	{
		private int pid;

		private string name;

		private ResultCode state;

		internal ProcessStat(string line)
		{
			try
			{
				string[] array = line.Split(new char[1] { ' ' });
				this.Pid = Convert.ToInt32(array[0]);
				this.Name = array[1];
				// A letter with no case leaves State at its default. Any parsing exception is
				// swallowed, which leaves the remaining fields unset.
				switch (array[2][0])
				{
				case 'D':
					this.State = ResultCode.Reading;
					break;
				case 'T':
					this.State = ResultCode.Done;
					break;
				case 'Z':
					this.State = ResultCode.Writing;
					break;
				case 'W':
					this.State = ResultCode.Failed;
					break;
				case 'S':
					this.State = ResultCode.Loading;
					break;
				case 'R':
					this.State = ResultCode.Idle;
					break;
				}
			}
			catch (Exception)
			{
			}
		}

		internal int Pid
		{
			get
			{
				return this.pid;
			}
			private set
			{
				this.pid = value;
			}
		}

		internal string Name
		{
			get
			{
				return this.name;
			}
			private set
			{
				this.name = value;
			}
		}

		internal ResultCode State
		{
			get
			{
				return this.state;
			}
			private set
			{
				this.state = value;
			}
		}
	}
}
