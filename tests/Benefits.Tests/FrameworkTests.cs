using System;
using System.Collections.Generic;
using System.ComponentModel;
using Benefits.Core.RemoteScanner;
using BenefitsSummary.VMCViews;
using Xunit;
using Zalvodor.Framework;

namespace Benefits.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void VMCMachineListSavesAndRestoresTheTicks()
        {
            VMCMachineList vmcList = VMCMachineList.GetInstance();
            // The list is a shared instance, so machines left by other tests are cleared first.
            vmcList.Machines.Clear();
            vmcList.Machines.Add(new Machine() { Name = "alpha", Port = 13568, SSL = true, Selected = true });
            vmcList.Machines.Add(new Machine() { Name = "beta", Port = 80 });
            string saved = "";

            // Only selected machines are saved; alpha has SSL, so it is written as https, and
            // unselected beta is left out.
            Assert.Equal(0, vmcList.SaveVMCScanList());
            Assert.Equal(0, VMCMachineList.LoadVMCScanList(ref saved));
            // The saved file is removed so it cannot feed later loads.
            System.IO.File.Delete(VMCMachineList.GetVMCMachineListFile());
            vmcList.ClearSelection();
            Assert.False(vmcList.IsAnySelected());
            MachineList savedList = new MachineList();
            savedList.LoadMachineList(saved);
            // SelectList ticks the machines whose names appear in the saved list and leaves the
            // rest unticked.
            vmcList.SelectList(savedList);

            Assert.Equal("https://alpha:13568", saved);
            Assert.True(vmcList.Machines[0].Selected);
            Assert.False(vmcList.Machines[1].Selected);
        }

        class Step : IResult
        {
            public event EventHandler Completed;
            public List<string> Log;
            public string Name;

            /// <summary>
            /// Execute only logs; the step stays open until Complete is called, so the test decides
            /// when the next one may start.
            /// </summary>
            public void Execute()
            {
                Log.Add(Name);
            }

            public void Complete()
            {
                Completed(this, EventArgs.Empty);
            }
        }

        class Model : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public List<Step> Steps;
            public bool CanRun { get; set; }

            public IEnumerable<IResult> Run()
            {
                return Steps;
            }

            public void Changed(string name)
            {
                // Raises PropertyChanged by hand so the test controls which property name the
                // command sees.
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        [Fact]
        public void ReflectiveCommandRunsEachResultAfterTheOneBefore()
        {
            List<string> log = new List<string>();
            Step first = new Step() { Log = log, Name = "first" };
            Step second = new Step() { Log = log, Name = "second" };
            Model model = new Model() { Steps = new List<Step>() { first, second } };
            ReflectiveCommand command = new ReflectiveCommand(model, typeof(Model).GetMethod("Run"), typeof(Model).GetProperty("CanRun"));
            int canExecuteChanged = 0;
            command.CanExecuteChanged += (s, e) => canExecuteChanged++;

            // CanRun starts false, so the command cannot run yet.
            Assert.False(command.CanExecute(null));
            // Only a change to CanRun raises CanExecuteChanged; "Other" is ignored, so the count
            // is 1.
            model.Changed("Other");
            model.Changed("CanRun");
            Assert.Equal(1, canExecuteChanged);

            command.Execute(null);
            // The second step has not run because the first has not completed.
            Assert.Equal(new[] { "first" }, log);
            first.Complete();
            Assert.Equal(new[] { "first", "second" }, log);
        }
    }
}
