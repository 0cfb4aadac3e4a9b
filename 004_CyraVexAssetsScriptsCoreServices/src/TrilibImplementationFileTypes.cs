/*
 * Lists the 3D file types the TriLib importer reports as supported: the injected FBX, OBJ and
 * Collada types, in that order, fixed when the object is built.
 */
using System.Collections.Generic;
using CyraVex.Contracts.Core.Services.Importer3D.FileType;

namespace CyraVex.Assets.Scripts.Core.Services
{
    public class TrilibImplementationFileTypes : ITrilibImplementationFileTypes
    {
        public TrilibImplementationFileTypes(IFileType3DFBX fileType3DFBX, IFileType3DCollada fileType3DCollada, IFileType3DBlender fileType3DBlender, IFileType3DOBJ fileType3DOBJ)
        {
            SupportedTypes = new IFileType3D[] { fileType3DFBX, fileType3DOBJ, fileType3DCollada };
        }

        public IEnumerable<IFileType3D> SupportedTypes { get; private set; }
    }
}
