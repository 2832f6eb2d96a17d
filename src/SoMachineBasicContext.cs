/*
 * Provides one shared context for the process, created on first access to Instance, which owns the
 * current project descriptor, the application context and the PLC objects. The constructor builds
 * them once, and IsUntrustedDll is the only value that can change afterwards, announcing each set
 * through PropertyChanged.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
	public class SoMachineBasicContext : ISoMachineBasicContext
	{
		private readonly PlcObjects _plcObjects;

		private readonly ProjectDescriptor _projectDescriptor;

		private readonly IApplicationContext _applicationContext;

		private bool _isUntrustedDll;

		private static readonly object Locker = new object();

		private static SoMachineBasicContext _instance;

		public static SoMachineBasicContext Instance
		{
			get
			{
				// Double-checked locking: the outer test skips the lock once the instance exists,
				// and the inner test stops two threads that both passed the outer one from
				// creating two contexts.
				if (_instance == null)
				{
					object locker = Locker;
					lock (locker)
					{
						if (_instance == null)
						{
							_instance = new SoMachineBasicContext();
						}
					}
				}
				return _instance;
			}
		}

		public ProjectDescriptor CurrentProject
		{
			get
			{
				return _projectDescriptor;
			}
		}

		public PlcObjects PlcObjects
		{
			get
			{
				return _plcObjects;
			}
		}

		public IApplicationContext ApplicationContext
		{
			get
			{
				return _applicationContext;
			}
		}

		public bool IsUntrustedDll
		{
			get
			{
				return _isUntrustedDll;
			}
			set
			{
				_isUntrustedDll = value;
				RaisePropertyChanged("IsUntrustedDll");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private SoMachineBasicContext()
		{
			_projectDescriptor = new ProjectDescriptor(string.Empty, true);
			// The descriptor must exist first because the application context takes it, and
			// PlcObjects needs both.
			_applicationContext = new ApplicationContext(_projectDescriptor);
			_plcObjects = new PlcObjects(_projectDescriptor, _applicationContext);
		}

		protected void RaisePropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
