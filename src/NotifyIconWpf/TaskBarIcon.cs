using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace NotifyIconWpf
{ 
	/// <summary>
	/// Has no fields or members besides the constructor, so instances hold no state.
	/// </summary>
	public class TaskBarIcon
	{
		public TaskBarIcon()
		{
		}
	}
}
