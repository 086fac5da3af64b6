/*
 * Each frame this Unity component drives the shared task manager from ApplicationContext, which
 * steps every registered task, collects those reporting IsEnd, then ends and removes them. Add
 * calls Begin before a task joins the list, and the service's End breaks and ends every remaining
 * task before clearing it. Exceptions from a task's Break, Update or End are swallowed, so one
 * failing task does not stop the others.
 */
using UnityEngine;
using Game.Core;
using System;
using System.Collections.Generic;

namespace BattleMechs.Client
{
    public class Client : MonoBehaviour
    {
        public Client()
        {
        }

        /// <summary>
        /// Returns the same manager instance that Update advances each frame.
        /// </summary>
        public global::Tasks.Manager Tasks
        {
            get
            {
                return ApplicationContext.Manager;
            }
        }

        private void Update()
        {
            ApplicationContext.Manager.Update();
        }
    }
}

namespace Tasks
{
    public class Manager : Game.Core.Service
    {
        protected List<BaseTask> _tasks = new List<BaseTask>();

        public Manager() : base()
        {
        }

        public override void Begin()
        {
        }

        public override void End()
        {
            foreach (BaseTask task in _tasks)
            {
                try
                {
                    task.Break();
                    task.End();
                }
                catch (Exception)
                {
                }
            }
            _tasks.Clear();
        }

        public void Add(BaseTask task)
        {
            task.Begin();
            _tasks.Add(task);
        }

        public void Update()
        {
            // Finished tasks are gathered here and removed afterwards, because removing from
            // _tasks inside the foreach would invalidate the enumerator and throw.
            List<BaseTask> finishedTasks = new List<BaseTask>();
            foreach (BaseTask task in _tasks)
            {
                try
                {
                    task.Update();
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Checked in finally, so a task whose Update threw is still removed if it
                    // reports IsEnd.
                    if (task.IsEnd())
                    {
                        finishedTasks.Add(task);
                    }
                }
            }
            foreach (BaseTask task in finishedTasks)
            {
                try
                {
                    task.End();
                }
                catch (Exception)
                {
                }
                finally
                {
                    // In finally, so a task leaves the list even when its End throws.
                    _tasks.Remove(task);
                }
            }
        }
    }
}
