namespace VelvoVex
{


    // required imports
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Schema;
    using LD = Telvotec.EZLadder.Framework;
    using TrgtFuncInfo = Telvotec.EZLadder.Framework.Targets.ITargetFunctionInfo;
    using GenTrgtCode = Telvotec.EZLadder.Framework.IGenerateTargetCode;
    using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Targets;

    /// <summary>
    /// The export lets MEF discover this class as an LD.IDll.
    /// </summary>
    [Export(typeof(LD.IDll))]
    public class CalleLixDll : LD.IDll, LD.IDllTarget
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public CalleLixDll()
            : base()
        {
        }
        #endregion Constructors

        #region Members

        /// <summary>
        /// Gets the targets read from the embedded resource xml target files,
        /// validated against the embedded schema when it is available.
        /// </summary>
        public IEnumerable<LD.Targets.Target> Targets
        {
            get
            {
                // A new list is built on every get. It is empty rather than null when no resource
                // name matches.
                List<LD.Targets.Target> targets = new List<LD.Targets.Target>();
                Assembly assembly = Assembly.GetExecutingAssembly();
                // Stays null when the schema resource is missing or fails to load, and that null
                // is then handed to each acl call.
                XmlSchemaSet schemas = null;
                try
                {
                    using (Stream schemaStream = assembly.GetManifestResourceStream(StringLookup.GetString(-1742121000)))
                    {
                        if (schemaStream != null)
                        {
                            schemas = new XmlSchemaSet();
                            schemas.Add(null, new XmlTextReader(schemaStream));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A schema load failure is reported, but listing goes on, so targets are still
                    // returned.
                    Telvotec.Controls.ErrorMessageBox.ShowDialog(StringLookup.GetString(-1742121081), ex);
                }
                foreach (string name in assembly.GetManifestResourceNames())
                {
                    // A resource is read only when its name matches both the prefix and the
                    // suffix.
                    if (name.StartsWith(StringLookup.GetString(-1742121046)) && name.EndsWith(StringLookup.GetString(-1742121118)))
                    {
                        PLCHIP_PXX_Target target = PLCHIP_PXX_Target.Load(schemas, name);
                        // The cast to object forces a reference comparison, so any == overload on
                        // PLCHIP_PXX_Target is bypassed.
                        if ((object)target != null)
                        {
                            targets.Add(target);
                        }
                    }
                }
                return targets;
            }
        }

        /// <summary>
        /// Returns the target function information object created from the target type
        /// specified in the XML target file(s).
        /// </summary>
        /// <param name="ldData">the current LDData object</param>
        /// <param name="target">the target object</param>
        /// <returns>a target function info object or null if the target type is incorrect.</returns>
        public TrgtFuncInfo GetTargetFunctionInfo(LD.LDData ldData, LD.Targets.Target target)
        {
            // A null target throws here, outside the try, instead of returning null.
            Type targetType = target.TargetType;
            if (targetType != null)
            {
                try
                {
                    // try to create the target function info object.
                    TrgtFuncInfo info = Activator.CreateInstance(targetType, ldData, target) as TrgtFuncInfo;
                    return info;
                }
                catch (Exception)
                {
                    // intentially left empty
                }
                
            }            
            return null;
        }

        /// <summary>
        /// Returns the GenerateTargetCode implementation if the generate target code type is specified
        /// correctly in the XML file.
        /// </summary>
        /// <param name="ldData">the current LDData object.</param>
        /// <param name="target">the target object.</param>
        /// <returns>a IGenerateTargetCode object or null if the target type isn't specified correctly in the XML file.</returns>
        public GenTrgtCode GetCompileCode(LD.LDData ldData, LD.Targets.Target target)
        {
            Type targetCompileCodeType = target.GenerateTargetCodeType;
            if (targetCompileCodeType != null)
            {
                try
                {
                    // try to create the generate target code object
                    GenTrgtCode gen = Activator.CreateInstance(targetCompileCodeType, ldData) as GenTrgtCode;
                    return gen;
                }
                catch (Exception)
                {
                    // intentially left empty
                }
                
            }            
            return null;
        }
        #endregion
    }

}
