/*
 * Reads a legacy archive record named "MAT_AllData" into in-memory collections and scalar
 * settings. The constructor creates every collection up front, and Deserialize then fills them
 * from the archive in one fixed sequence. That sequence runs through the design parameters and
 * material arrays, then a fixed run of load case names, then the load, combination, pile and
 * column arrays, and last the header strings, date, view flags and analysis settings. Each
 * collection reads its own slice of the stream, so the order of calls in Deserialize is the file
 * layout itself. Values come from Deserialize; the public setters let callers change the scalars
 * afterwards.
 */
using Materials.Legacy;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.IO;
using MeldaZa.CoreAssets.Storage.MFC.Abstract;
using System;
using System.Collections.Generic;
using Strings = MeldaZa.CoreAssets.Localizer.Strings;

namespace Conversions
{
    /// <summary>
    /// Binds this class to the archive class name "MAT_AllData" under which its records are stored.
    /// </summary>
    [ArchiveClassName("MAT_AllData")]
    internal sealed class MatDataArchive : ArchiveObject
    {
        private readonly DesignParametersArray _areaAppData;
        private readonly ConcreteMaterialArray _concretes;
        private readonly SteelMaterialArray _steels;
        private readonly SoilMaterialArray _soils;
        private readonly ThicknessMaterialArray _thickness;
        private readonly SpringMaterialArray _springs;
        private readonly SlaveMaterialArray _slaves;
        /// <summary>
        /// Load case names are kept as plain strings; the list starts empty and Deserialize appends
        /// to it rather than replacing its contents.
        /// </summary>
        private readonly List<string> _loadCaseArray = new List<string>();
        private readonly NodalMaterialArray _nodalLoads;
        private readonly SurfaceMaterialArray _surfaceLoads;
        private readonly LoadCombinationArray _loadCombinations;
        private readonly PileMaterialArray _piles;
        private readonly ColumnMaterialArray _columns;

        private string _applicationName;
        private string _fileName;
        private string _dataFormat;
        private string _signature;
        private string _version;
        private string _project;
        private string _description;
        /// <summary>
        /// _bitFieldsValue holds the raw 32-bit word as read, while _bitFields holds the
        /// ViewSettings decoded from it; both are kept after loading.
        /// </summary>
        private uint _bitFieldsValue;
        private float _showFactor;
        private float _maxDisplacementArea;
        private int _maxNumberOfIterations;
        private float _minSoilContactRatio;
        private float _minActiveSpringRatio;
        private short _reinforcementMethod;
        private float _upliftLimit;
        private string _gridName;
        private string _gridDescription;
        private DateTime _date;
        private ViewSettings _bitFields;

        /// <summary>
        /// Every collection is created here, before any read, so Deserialize can call each one's
        /// own Deserialize without null checks and the getters never return null. BitFields gets a
        /// default ViewSettings that Deserialize later replaces with the decoded one.
        /// </summary>
        public MatDataArchive()
        {
            _areaAppData = new DesignParametersArray();
            _concretes = new ConcreteMaterialArray();
            _steels = new SteelMaterialArray();
            _soils = new SoilMaterialArray();
            _thickness = new ThicknessMaterialArray();
            _springs = new SpringMaterialArray();
            _slaves = new SlaveMaterialArray();
            _nodalLoads = new NodalMaterialArray();
            _surfaceLoads = new SurfaceMaterialArray();
            _loadCombinations = new LoadCombinationArray();
            _piles = new PileMaterialArray();
            _columns = new ColumnMaterialArray();
            BitFields = new ViewSettings();
        }

        public DesignParametersArray DesignParameters => _areaAppData;

        public ConcreteMaterialArray Concretes => _concretes;

        public SteelMaterialArray Steels => _steels;

        public SoilMaterialArray Soils => _soils;

        public ThicknessMaterialArray Thickness => _thickness;

        public SpringMaterialArray Springs => _springs;

        public SlaveMaterialArray Slaves => _slaves;

        public IList<string> LoadCaseArray => _loadCaseArray;

        public NodalMaterialArray NodalLoads => _nodalLoads;

        public SurfaceMaterialArray SurfaceLoads => _surfaceLoads;

        public LoadCombinationArray LoadCombinations => _loadCombinations;

        public PileMaterialArray Piles => _piles;

        public ColumnMaterialArray Columns => _columns;

        public string ApplicationName
        {
            get => _applicationName;
            set => _applicationName = value;
        }

        public string FileName
        {
            get => _fileName;
            set => _fileName = value;
        }

        public string DataFormat
        {
            get => _dataFormat;
            set => _dataFormat = value;
        }

        public string Signature
        {
            get => _signature;
            set => _signature = value;
        }

        public string Version
        {
            get => _version;
            set => _version = value;
        }

        public string Project
        {
            get => _project;
            set => _project = value;
        }

        public string Description
        {
            get => _description;
            set => _description = value;
        }

        /// <summary>
        /// The setter is private because this value only comes from the archive, and it is the
        /// source that BitFields is decoded from.
        /// </summary>
        public uint BitFieldsValue { get => _bitFieldsValue; private set => _bitFieldsValue = value; }

        public float ShowFactor
        {
            get => _showFactor;
            set => _showFactor = value;
        }

        public float MaxDisplacementArea
        {
            get => _maxDisplacementArea;
            set => _maxDisplacementArea = value;
        }

        public int MaxNumberOfIterations
        {
            get => _maxNumberOfIterations;
            set => _maxNumberOfIterations = value;
        }

        public float MinSoilContactRatio
        {
            get => _minSoilContactRatio;
            set => _minSoilContactRatio = value;
        }

        public float MinActiveSpringRatio
        {
            get => _minActiveSpringRatio;
            set => _minActiveSpringRatio = value;
        }

        public short ReinforcementMethod
        {
            get => _reinforcementMethod;
            set => _reinforcementMethod = value;
        }

        public float UpliftLimit
        {
            get => _upliftLimit;
            set => _upliftLimit = value;
        }

        public string GridName
        {
            get => _gridName;
            set => _gridName = value;
        }

        public string GridDescription
        {
            get => _gridDescription;
            set => _gridDescription = value;
        }

        public DateTime Date
        {
            get => _date;
            set => _date = value;
        }

        public ViewSettings BitFields { get => _bitFields; private set => _bitFields = value; }

        /// <summary>
        /// Each read consumes the next bytes of the stream, so moving, adding or dropping a single
        /// read misaligns every value after it. If a read fails part way, the fields and
        /// collections read so far keep their new contents.
        /// </summary>
        public override void Deserialize(Archive archive)
        {
            base.Deserialize(archive);

            // Only schema version 14 is accepted; any other version throws before any of this
            // class's own fields are read.
            if (archive.CurrentSchemaVersion != 14)
            {
                throw new GenericException(Strings.StringTheFileVersionXIsNotSupported.FormatText(archive.CurrentSchemaVersion).Dot(), "{74384B53-90F1-42B6-BEFB-136C2025F14F}", Component.AppManager, ErrorType.InvalidUserData,
                    ErrorNumber.StorageError);
            }

            DesignParameters.Deserialize(archive);
            Concretes.Deserialize(archive);
            Steels.Deserialize(archive);
            Soils.Deserialize(archive);
            Thickness.Deserialize(archive);
            Springs.Deserialize(archive);
            Slaves.Deserialize(archive);

            // The count is fixed in code rather than read from the stream, so exactly 26 strings
            // are consumed here whatever the file holds; a file with a different number would
            // shift all later reads.
            int loadCaseCount = 26;
            for (int loadCaseIndex = 0; loadCaseIndex < loadCaseCount; loadCaseIndex++)
            {
                LoadCaseArray.Add(archive.ReadString());
            }

            NodalLoads.Deserialize(archive);
            SurfaceLoads.Deserialize(archive);
            LoadCombinations.Deserialize(archive);
            Piles.Deserialize(archive);
            Columns.Deserialize(archive);
            ApplicationName = archive.ReadString();
            FileName = archive.ReadString();
            DataFormat = archive.ReadString();
            Signature = archive.ReadString();
            Version = archive.ReadString();
            Project = archive.ReadString();
            Description = archive.ReadString();
            // The date is stored in OLE Automation form and converted to a DateTime by the archive
            // reader.
            Date = archive.ReadOleDateTime();
            BitFieldsValue = archive.ReadUnsignedInteger();
            // The raw word stays in BitFieldsValue and is also unpacked into ViewSettings flags,
            // replacing the default instance made in the constructor.
            BitFields = BitFieldReader.Read<ViewSettings>(BitFieldsValue);
            ShowFactor = archive.ReadFloat();
            MaxDisplacementArea = archive.ReadFloat();
            MaxNumberOfIterations = archive.ReadInt();
            MinSoilContactRatio = archive.ReadFloat();
            MinActiveSpringRatio = archive.ReadFloat();
            // This field is read as a 16-bit value while the iteration count above is 32-bit; each
            // read width has to match the stored field.
            ReinforcementMethod = archive.ReadShort();
            UpliftLimit = archive.ReadFloat();
            GridName = archive.ReadString();
            GridDescription = archive.ReadString();
        }
    }
}
