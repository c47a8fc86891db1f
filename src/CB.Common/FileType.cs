using System;
using System.Collections.Generic;

using Kofax.Eclipse.Base;

namespace CB.Common
{
    /// <summary>
    /// An item of the file type list: one of the host's exporters, with the job and release data
    /// its own setup needs.
    /// </summary>
    public class FileType
    {
        private readonly IExporter m_Exporter;
        private readonly IJob m_Job;
        private readonly IDictionary<string, string> m_ReleaseData;

        public FileType(IExporter exporter, IJob job, IDictionary<string, string> releaseData)
        {
            m_Exporter = exporter;
            m_Job = job;
            m_ReleaseData = releaseData;
        }

        public Guid Id { get { return m_Exporter.Id; } }

        public bool IsCustomizable { get { return m_Exporter.IsCustomizable; } }

        public void Setup()
        {
            m_Exporter.Setup(m_Job, m_ReleaseData);
        }

        public override string ToString()
        {
            return m_Exporter.Name;
        }
    }
}
