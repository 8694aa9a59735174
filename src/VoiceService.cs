/*
 * Provides the Windows service that runs when the program starts with no arguments. OnStart starts
 * the VoiceServer singleton on its own thread and returns. OnStop does nothing, and Dispose frees
 * only the component container.
 */
using System;
using System.ServiceModel;
using System.Threading;
using System.ServiceProcess;
using System.ComponentModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;

using Logger;
using Newtonsoft.Json;

namespace VoiceLibrary
{
    class VoiceService : ServiceBase
    {
        private System.ComponentModel.IContainer components = null;

        public VoiceService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                // Start runs on its own thread, so OnStart returns without waiting for it;
                // exceptions thrown inside the thread are not caught by the catch below.
                Thread voiceServerThread = new Thread(() =>
                    {
                        VoiceServer instance = VoiceServer.GetInstance();
                        instance.Start();
                    }
                );
                voiceServerThread.Start();
            }
            catch (Exception)
            {
                // Stop is reached only when creating or starting the thread fails, not when
                // VoiceServer.Start fails.
                Stop();
            }
        }

        protected override void OnStop()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// This sets the name the service runs under; the component container it creates is what
        /// Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "VoiceService";
        }
    }
}
