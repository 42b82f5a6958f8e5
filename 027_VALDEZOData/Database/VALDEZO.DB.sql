-- VALDEZO.DB: the program's product database as an SQL script for SQLite. The build runs it into
-- the file VALDEZO.DB.mdb that 027's DataBaseService opens through System.Data.OleDb.
-- SAMPLE DATA, NOT PRODUCT DATA: every row below is made up to let the program run and be tested;
-- none is a catalogue or approval value.
-- Declared types follow Access: INTEGER = Long Integer (read as int), DOUBLE = Double,
-- BOOLEAN = Yes/No (read as bool), TEXT = Text. Units: lengths mm, areas mm², strengths N/mm²,
-- Iy mm⁴, Wpl mm³; ETA bolt loads kN and moments Nm; ICC bolt loads N and moments Nmm;
-- fatigue and fire resistances kN.
-- Design code IDs are EDesignCode: 1 ETA-D, 2 DIBt, 3 ICC, 4 ETA-CN, 5 EOTA, 6 ETA-AUS, 7 EOTA-AUS;
-- 0 is "not set" (variable names that hold for every code).

CREATE TABLE DesignCodes (
    ID INTEGER PRIMARY KEY, Description TEXT NOT NULL, CountryCode INTEGER NOT NULL,
    MainLinearUnit TEXT NOT NULL, MainPointLoadUnit TEXT NOT NULL, DefaultConcrete TEXT NOT NULL,
    Enabled BOOLEAN NOT NULL);

CREATE TABLE Concretes (
    ID INTEGER PRIMARY KEY, DesignCodeID INTEGER NOT NULL REFERENCES DesignCodes(ID),
    Description TEXT NOT NULL, EModul DOUBLE NOT NULL, FckCyl DOUBLE NOT NULL, FckCube DOUBLE NOT NULL,
    IsEnabled BOOLEAN NOT NULL);

CREATE TABLE AnchorProfiles (
    AnchorProfileId INTEGER PRIMARY KEY, DesignCodeId INTEGER NOT NULL REFERENCES DesignCodes(ID),
    AnchorProfileName TEXT NOT NULL, AnchorType INTEGER NOT NULL);

CREATE TABLE AnchorGeometries (
    ProfileId INTEGER PRIMARY KEY REFERENCES AnchorProfiles(AnchorProfileId),
    HeadHeight DOUBLE, HeadWidth DOUBLE, ShaftHeight DOUBLE, ShaftDiameterB6 DOUBLE,
    HeadJunctionHeight DOUBLE, ShaftDepth DOUBLE, Width DOUBLE, ShaftDiameterR DOUBLE,
    AnchorHeightLwc DOUBLE, AnchorHeight DOUBLE);

CREATE TABLE AnchorProperties (
    APDesignCodeProfileID INTEGER PRIMARY KEY REFERENCES AnchorProfiles(AnchorProfileId),
    AnchorProfileD1 DOUBLE NOT NULL, AnchorProfileD2 DOUBLE NOT NULL, AnchorProfileDelta DOUBLE NOT NULL,
    AnchorProfileAw DOUBLE NOT NULL, AnchorProfileHeadHeight DOUBLE NOT NULL,
    AnchorProfileShaftHeight DOUBLE NOT NULL, AnchorProfileSmin DOUBLE NOT NULL,
    AnchorProfileSmax DOUBLE NOT NULL, AnchorProfileX DOUBLE NOT NULL, AnchorProfileLw DOUBLE NOT NULL,
    AnchorProfileAa DOUBLE NOT NULL, AnchorProfileAh DOUBLE NOT NULL, AnchorProfileAShaft DOUBLE NOT NULL,
    AnchorProfileMinFuk DOUBLE NOT NULL, AnchorProfileMinFyk DOUBLE NOT NULL,
    AnchorProfileFuk DOUBLE NOT NULL, AnchorProfileFyk DOUBLE NOT NULL);

-- One channel profile of one design code. RolledType is ERolledType (1 hot, 2 cold; the queries
-- take 0 for either), ProfileType
-- ERailProfileType (1 smooth, 2 toothed), Figure EFigure.
CREATE TABLE RailProfiles (
    ID INTEGER PRIMARY KEY, ProfileName TEXT NOT NULL COLLATE NOCASE,
    DesignCodeID INTEGER NOT NULL REFERENCES DesignCodes(ID), RolledType INTEGER NOT NULL,
    Figure INTEGER NOT NULL, ProfileType INTEGER NOT NULL, IsInternal BOOLEAN NOT NULL,
    RailProfileBch DOUBLE NOT NULL, RailProfileHch DOUBLE NOT NULL, RailProfileTnomB DOUBLE NOT NULL,
    RailProfileTnomL DOUBLE NOT NULL, RailProfileD DOUBLE NOT NULL, RailProfileF DOUBLE NOT NULL,
    RailProfileWpl DOUBLE NOT NULL, RailProfileIy DOUBLE NOT NULL, RailProfileCMin DOUBLE NOT NULL,
    RailProfileHef DOUBLE, RailProfileX DOUBLE NOT NULL,
    AnchorProfileId INTEGER NOT NULL REFERENCES AnchorProfiles(AnchorProfileId),
    UNIQUE (ProfileName, DesignCodeID));

-- A channel of a profile in one material (ERailMaterial) and length, with its anchor count.
CREATE TABLE Rails (
    ID INTEGER PRIMARY KEY, RailProfileID INTEGER NOT NULL REFERENCES RailProfiles(ID),
    Name TEXT NOT NULL, Length DOUBLE NOT NULL, AnchorCount INTEGER NOT NULL, Material INTEGER NOT NULL,
    IsStainlessSteel BOOLEAN NOT NULL, Fuk DOUBLE NOT NULL, Fyk DOUBLE NOT NULL,
    IsStandardLength BOOLEAN NOT NULL);

-- Resistances of a bolt by design code, strength class (EBoltStrengthClass) and diameter.
CREATE TABLE BoltValues (
    DesignCodeID INTEGER NOT NULL REFERENCES DesignCodes(ID), StrengthClassID INTEGER NOT NULL,
    Diameter DOUBLE NOT NULL, Material INTEGER NOT NULL, BoltValuesNRkss DOUBLE NOT NULL,
    BoltValuesVRkss DOUBLE NOT NULL, BoltValuesM0Rks DOUBLE NOT NULL, BoltValuesGammaNMss DOUBLE NOT NULL,
    BoltValuesGammaMss DOUBLE NOT NULL, PRIMARY KEY (DesignCodeID, StrengthClassID, Diameter));

CREATE TABLE BoltValuesIcc (
    Profile TEXT NOT NULL COLLATE NOCASE, StrengthClassID INTEGER NOT NULL, Diameter DOUBLE NOT NULL,
    Nss DOUBLE NOT NULL, Vss DOUBLE NOT NULL, M0ss DOUBLE NOT NULL,
    PhiNss DOUBLE NOT NULL, PhiVss DOUBLE NOT NULL, PhiM0ss DOUBLE NOT NULL,
    PRIMARY KEY (Profile, StrengthClassID, Diameter));

-- A T-bolt type (BoltProfileName) that fits the channel profile RailProfile.
CREATE TABLE BoltProfiles (
    ID INTEGER PRIMARY KEY, DesignCodeID INTEGER NOT NULL REFERENCES DesignCodes(ID),
    BoltProfileName TEXT NOT NULL COLLATE NOCASE, RailProfile TEXT NOT NULL COLLATE NOCASE);

-- One bolt: geometry (type 1 to 3), strength class, material (EBoltMaterial), coatings.
CREATE TABLE Bolts (
    ID INTEGER PRIMARY KEY, BoltProfileID INTEGER NOT NULL REFERENCES BoltProfiles(ID),
    BoltName TEXT NOT NULL, BoltGeometryTypeID INTEGER NOT NULL, BoltGeometryDiameter DOUBLE NOT NULL,
    BoltGeometryLength DOUBLE NOT NULL, BoltGeometryB1 DOUBLE NOT NULL, BoltGeometryB2 DOUBLE NOT NULL,
    BoltGeometryB3 DOUBLE NOT NULL, BoltGeometryK DOUBLE NOT NULL, StrengthClassID INTEGER NOT NULL,
    Material INTEGER NOT NULL, MetamaterialFV46 BOOLEAN NOT NULL, MetamaterialGV46 BOOLEAN NOT NULL,
    MetamaterialFV88 BOOLEAN NOT NULL, MetamaterialGV88 BOOLEAN NOT NULL,
    "MetamaterialA4-50" BOOLEAN NOT NULL, "MetamaterialA4-70" BOOLEAN NOT NULL,
    MetamaterialHCR BOOLEAN NOT NULL);

-- Blocks of a channel DWG file.
CREATE TABLE DWGBlocks (
    FileName TEXT PRIMARY KEY COLLATE NOCASE, RailBlock TEXT NOT NULL,
    AnchorConnectionBlock TEXT NOT NULL, AnchorBlock TEXT NOT NULL, DeltaAnchor INTEGER NOT NULL,
    TemplateLength DOUBLE NOT NULL, ChannelLipHeight DOUBLE NOT NULL);

-- Fatigue resistances; BoltDiameter 0 holds the channel's own values.
CREATE TABLE FatigueLoading (
    ProfileName TEXT NOT NULL COLLATE NOCASE, DesignCodeID INTEGER NOT NULL, BoltDiameter DOUBLE NOT NULL,
    IsStainlessSteel BOOLEAN NOT NULL, deltaNRd DOUBLE NOT NULL, deltaVRd DOUBLE NOT NULL);

-- Fire resistances by fire class (R60, R90); BoltDiameter 0 holds the channel's own values.
CREATE TABLE FireExposure (
    ProfileName TEXT NOT NULL COLLATE NOCASE, DesignCodeID INTEGER NOT NULL, BoltDiameter DOUBLE NOT NULL,
    FireResistance TEXT NOT NULL, NRd_fi_a DOUBLE NOT NULL, VRd_fi_a DOUBLE NOT NULL,
    NRd_fi_l DOUBLE NOT NULL, VRd_fi_l DOUBLE NOT NULL);

-- Channel profiles qualified for an EOTA seismic option (ESeismicOptionEota).
CREATE TABLE RailSeismicEota (
    Option INTEGER NOT NULL, ProfileID TEXT NOT NULL COLLATE NOCASE, IsStainlessSteel BOOLEAN NOT NULL);

-- Variables whose display names are looked up, and their names by design code.
CREATE TABLE VarNameEnums (ID TEXT PRIMARY KEY);
CREATE TABLE VarNames (
    VarProperty TEXT NOT NULL REFERENCES VarNameEnums(ID), DesignCode INTEGER NOT NULL,
    VarName TEXT NOT NULL, VarIndex TEXT NOT NULL, PRIMARY KEY (VarProperty, DesignCode));

-- The Access saved queries, run by name as CommandType.StoredProcedure. The caller's parameters
-- are bound by position to the parameter names in order of their first appearance.
CREATE TABLE SavedQueries (QueryName TEXT PRIMARY KEY, QuerySql TEXT NOT NULL);

-- Channel rows with every column the rail factories read.
CREATE VIEW FullRails AS
SELECT r.Name, r.Length, r.IsStainlessSteel, r.IsStandardLength, p.IsInternal,
       p.DesignCodeID, p.ProfileName, p.RolledType, p.Figure, p.ProfileType,
       p.RailProfileBch, p.RailProfileHch, p.RailProfileTnomB, p.RailProfileTnomL, p.RailProfileD,
       p.RailProfileF, r.Fuk AS RailProfileFuk, r.Fyk AS RailProfileFyk, p.RailProfileWpl, p.RailProfileIy,
       r.Length AS RailProfileL, p.RailProfileCMin, p.RailProfileHef, p.RailProfileX,
       r.AnchorCount AS RailProfileNa, r.Material AS RailProfileMaterial,
       a.APDesignCodeProfileID AS AnchorProfileId, a.AnchorProfileSmin, a.AnchorProfileSmax
FROM Rails r JOIN RailProfiles p ON p.ID = r.RailProfileID
             JOIN AnchorProperties a ON a.APDesignCodeProfileID = p.AnchorProfileId;

CREATE VIEW BoltsWithMaterial AS
SELECT bp.RailProfile, b.BoltName, bp.DesignCodeID, bp.BoltProfileName, b.BoltGeometryTypeID,
       b.BoltGeometryDiameter, b.BoltGeometryLength, b.BoltGeometryB1, b.BoltGeometryB2,
       b.BoltGeometryB3, b.BoltGeometryK, b.StrengthClassID, b.Material,
       v.BoltValuesNRkss, v.BoltValuesVRkss, v.BoltValuesM0Rks, v.BoltValuesGammaNMss, v.BoltValuesGammaMss,
       b.MetamaterialFV46, b.MetamaterialGV46, b.MetamaterialFV88, b.MetamaterialGV88,
       b."MetamaterialA4-50", b."MetamaterialA4-70", b.MetamaterialHCR
FROM Bolts b JOIN BoltProfiles bp ON bp.ID = b.BoltProfileID
             LEFT JOIN BoltValues v ON v.DesignCodeID = bp.DesignCodeID AND v.StrengthClassID = b.StrengthClassID
                                   AND v.Diameter = b.BoltGeometryDiameter;

INSERT INTO SavedQueries (QueryName, QuerySql) VALUES
('qryDesignCodes', 'SELECT ID, Description, CountryCode, MainLinearUnit, MainPointLoadUnit, DefaultConcrete, Enabled FROM DesignCodes ORDER BY ID'),
('qryConcretesByDesignCode', 'SELECT ID, DesignCodeID, Description, EModul, FckCyl, FckCube, IsEnabled FROM Concretes WHERE DesignCodeID = @DesignCodeID ORDER BY FckCyl'),
('qryRailProfiles', 'SELECT * FROM RailProfiles WHERE (IsInternal = 0 OR @ShowInternal <> 0) ORDER BY DesignCodeID, ProfileName'),
('qryRailProfileByProfileNameAndDesignCode', 'SELECT * FROM RailProfiles WHERE ProfileName = @ProfileName AND DesignCodeID = @DesignCodeID AND (IsInternal = 0 OR @ShowInternal <> 0)'),
('qryRailProfilesByProfileTypeAndDesignCode', 'SELECT * FROM RailProfiles WHERE DesignCodeID = @DesignCodeID AND ProfileType = @ProfileType AND (IsInternal = 0 OR @ShowInternal <> 0) ORDER BY ProfileName'),
('qryRailProfilesByProfileTypeAndDesignCodeAndRolledType', 'SELECT * FROM RailProfiles WHERE DesignCodeID = @DesignCodeID AND ProfileType = @ProfileType AND (@RolledType = 0 OR RolledType = @RolledType) AND (IsInternal = 0 OR @ShowInternal <> 0) ORDER BY ProfileName'),
('qryRailProfilesByDCandPTandRTandM', 'SELECT * FROM RailProfiles p WHERE p.DesignCodeID = @DesignCodeID AND p.ProfileType = @ProfileType AND (@RolledType = 0 OR p.RolledType = @RolledType) AND EXISTS (SELECT 1 FROM Rails r WHERE r.RailProfileID = p.ID AND r.Material = @Material) AND (p.IsInternal = 0 OR @ShowInternal <> 0) ORDER BY p.ProfileName'),
('qryRailByRailProfileAndDesignCode', 'SELECT * FROM FullRails WHERE ProfileName = @RailProfile AND DesignCodeID = @DesignCodeID AND IsStandardLength <> 0 AND (IsInternal = 0 OR @ShowInternal <> 0) ORDER BY IsStainlessSteel, Length'),
('qryRailPropertyByRailProfileAndDesignCodeAndIsStainlessSteel', 'SELECT * FROM FullRails WHERE ProfileName = @RailProfile AND DesignCodeID = @DesignCodeID AND IsStainlessSteel = @IsStainlessSteel AND (IsInternal = 0 OR @ShowInternal <> 0) ORDER BY Length'),
('qryFullRailsByNandDCandRTandPTandL', 'SELECT * FROM FullRails WHERE ProfileName = @ProfileName AND DesignCodeID = @DesignCodeID AND (@RolledType = 0 OR RolledType = @RolledType) AND ProfileType = @ProfileType AND Length = @Length AND IsStainlessSteel = @IsStainlessSteel AND (IsInternal = 0 OR @ShowInternal <> 0)'),
('qryFullRailsByNandDCandRTandPTandLandM', 'SELECT * FROM FullRails WHERE ProfileName = @ProfileName AND DesignCodeID = @DesignCodeID AND (@RolledType = 0 OR RolledType = @RolledType) AND ProfileType = @ProfileType AND Length = @Length AND IsStainlessSteel = @IsStainlessSteel AND RailProfileMaterial = @Material AND (IsInternal = 0 OR @ShowInternal <> 0)'),
('qryNonStandardLength', 'SELECT * FROM FullRails WHERE ProfileName = @ProfileName AND DesignCodeID = @DesignCodeID AND (@RolledType = 0 OR RolledType = @RolledType) AND ProfileType = @ProfileType AND Length >= @Length AND IsStainlessSteel = @IsStainlessSteel AND RailProfileMaterial = @Material AND (IsInternal = 0 OR @ShowInternal <> 0) ORDER BY Length'),
('qryFullRailByNandDCandRTandPTandL', 'SELECT * FROM FullRails WHERE ProfileName = @ProfileName AND DesignCodeID = @DesignCodeID AND Length = @Length AND IsStainlessSteel = @IsStainlessSteel AND (IsInternal = 0 OR @ShowInternal <> 0)'),
('qryFullRailByNandDCandRTandPTandLandM', 'SELECT * FROM FullRails WHERE ProfileName = @ProfileName AND DesignCodeID = @DesignCodeID AND Length = @Length AND RailProfileMaterial = @Material AND (IsInternal = 0 OR @ShowInternal <> 0)'),
('qryRailLengthByProfileNameAndDCAndRT', 'SELECT Length FROM FullRails WHERE ProfileName = @ProfileName AND DesignCodeID = @DesignCodeID AND (@RolledType = 0 OR RolledType = @RolledType) AND ProfileType = @ProfileType AND IsStainlessSteel = @IsStainlessSteel AND IsStandardLength <> 0 AND (IsInternal = 0 OR @ShowInternal <> 0) ORDER BY Length'),
('qryBoltsWithMaterial', 'SELECT * FROM BoltsWithMaterial ORDER BY RailProfile, BoltName'),
('qryBoltsByRailProfileAndDesignCode', 'SELECT * FROM BoltsWithMaterial WHERE RailProfile = @RailProfile AND DesignCodeID = @DesignCodeID ORDER BY BoltName'),
('qryBoltsByRailProfileAndDesignCodeAndStrengthClass', 'SELECT * FROM BoltsWithMaterial WHERE RailProfile = @RailProfile AND DesignCodeID = @DesignCodeID AND StrengthClassID = @StrengthClass ORDER BY BoltName'),
('qryBoltsByRailProfileAndDesignCodeAndMaterial', 'SELECT * FROM BoltsWithMaterial WHERE RailProfile = @RailProfile AND DesignCodeID = @DesignCodeID AND Material = @Material ORDER BY BoltName'),
('qryBoltsByRailProfileAndDCAndSCAndDAndL', 'SELECT * FROM BoltsWithMaterial WHERE RailProfile = @RailProfile AND DesignCodeID = @DesignCodeID AND StrengthClassID = @StrengthClass AND BoltGeometryDiameter = @D AND BoltGeometryLength = @L'),
('qryBoltValuesByNormAndBSCAndDiameter', 'SELECT * FROM BoltValues WHERE DesignCodeID = @DesignCodeID AND StrengthClassID = @BSC AND Diameter = @Diameter'),
('qryBoltValuesIcc', 'SELECT * FROM BoltValuesIcc WHERE Profile = @Profile AND StrengthClassID = @BSC AND Diameter = @Diameter'),
('qryFireExposure', 'SELECT * FROM FireExposure WHERE ProfileName = @ProfileName AND DesignCodeID = @DesignCodeID AND BoltDiameter = @BoltDiameter AND FireResistance = @FireResistance'),
('qryFatigueLoading', 'SELECT * FROM FatigueLoading WHERE ProfileName = @ProfileName AND DesignCodeID = @DesignCodeID AND BoltDiameter = @BoltDiameter AND IsStainlessSteel = @IsStainlessSteel'),
('qryDWGBlocksByFileName', 'SELECT * FROM DWGBlocks WHERE FileName = @FileName'),
('qryRailSeismicEota', 'SELECT Option, ProfileID, IsStainlessSteel FROM RailSeismicEota WHERE Option = @Options'),
('qryAnchorProfiles', 'SELECT AnchorProfileId, DesignCodeId, AnchorProfileName, AnchorType FROM AnchorProfiles ORDER BY AnchorProfileId'),
('qryAnchorGeometries', 'SELECT * FROM AnchorGeometries ORDER BY ProfileId'),
('qryAnchorProperties', 'SELECT * FROM AnchorProperties ORDER BY APDesignCodeProfileID'),
('QueryVarEnums', 'SELECT ID FROM VarNameEnums ORDER BY ID'),
('QueryVarNameByName', 'SELECT VarProperty, VarName, VarIndex FROM VarNames WHERE VarProperty = @PropertyName AND DesignCode = @DesignCode');

-- ===================== SAMPLE DATA (not product data) =====================

INSERT INTO DesignCodes VALUES
(1, 'ETA-D (sample)', 49, 'mm', 'kN', 'C20/25', 1),
(2, 'DIBt (sample)', 49, 'mm', 'kN', 'C20/25', 1),
(3, 'ICC (sample)', 1, 'mm', 'kN', '2500', 1),
(5, 'EOTA (sample)', 44, 'mm', 'kN', 'C20/25', 1),
(7, 'EOTA-AUS (sample)', 61, 'mm', 'kN', '25', 1);

-- fck,cyl / fck,cube and E modulus in N/mm². ICC and EOTA-AUS name a concrete by its strength as
-- the code reads it, a number (ICC f'c in psi, EOTA-AUS f'c in MPa).
INSERT INTO Concretes (DesignCodeID, Description, EModul, FckCyl, FckCube, IsEnabled) VALUES
(1, 'C12/15', 27000, 12, 15, 1), (1, 'C20/25', 30000, 20, 25, 1), (1, 'C30/37', 33000, 30, 37, 1), (1, 'C50/60', 37000, 50, 60, 0),
(2, 'C20/25', 30000, 20, 25, 1), (2, 'C30/37', 33000, 30, 37, 1),
(3, '2500', 23700, 17.2, 21.5, 1), (3, '4000', 30000, 27.6, 34.5, 1),
(5, 'C20/25', 30000, 20, 25, 1), (5, 'C30/37', 33000, 30, 37, 1), (5, 'C40/50', 35000, 40, 50, 1),
(7, '25', 26700, 25, 31, 1), (7, '32', 30100, 32, 40, 1);

-- Anchor profiles: one per channel profile and design code. AnchorType is EAnchorType. DIBt has
-- the profiles of its tables (ValueKernelDIBt, RailProofStrategyDIBt, BoltProofDIBt): 29/20, 38/23.
INSERT INTO AnchorProfiles VALUES
(11, 1, 'A 28/15', 1), (12, 1, 'A 38/17', 2),
(21, 2, 'A 29/20', 1), (22, 2, 'A 38/23', 2),
(31, 3, 'A 28/15', 1), (32, 3, 'A 38/17', 2),
(51, 5, 'A 28/15', 1), (52, 5, 'A 38/17', 2),
(71, 7, 'A 28/15', 1), (72, 7, 'A 38/17', 2);

-- Round anchors (B6) and I anchors; AnchorHeight NULL keeps the geometry's default.
INSERT INTO AnchorGeometries VALUES
(11, 4.0, 12.0, 60.0, 6.0, 2.0, NULL, NULL, NULL, NULL, 64.0), (12, 5.0, 20.0, 80.0, NULL, NULL, 5.0, 10.0, NULL, NULL, NULL),
(21, 4.0, 12.0, 56.0, 6.0, 2.0, NULL, NULL, NULL, NULL, 60.0), (22, 5.0, 20.0, 68.0, NULL, NULL, 5.0, 10.0, NULL, NULL, NULL),
(31, 4.0, 12.0, 60.0, 6.0, 2.0, NULL, NULL, NULL, NULL, 64.0), (32, 5.0, 20.0, 80.0, NULL, NULL, 5.0, 10.0, NULL, NULL, NULL),
(51, 4.0, 12.0, 60.0, 6.0, 2.0, NULL, NULL, NULL, NULL, 64.0), (52, 5.0, 20.0, 80.0, NULL, NULL, 5.0, 10.0, NULL, NULL, NULL),
(71, 4.0, 12.0, 60.0, 6.0, 2.0, NULL, NULL, NULL, NULL, 64.0), (72, 5.0, 20.0, 80.0, NULL, NULL, 5.0, 10.0, NULL, NULL, NULL);

-- D1, D2, Delta, Aw, head height, shaft height, smin, smax, x, Lw (mm); Aa, Ah, AShaft (mm²);
-- min fuk, min fyk, fuk, fyk (N/mm²). Ah = Aa - AShaft; smin <= smax; x = RailProfileX.
INSERT INTO AnchorProperties VALUES
(11, 12, 6, 1, 6, 4, 60, 50, 200, 25, 64, 113.1, 84.8, 28.3, 360, 235, 400, 275),
(12, 20, 10, 1, 10, 5, 80, 50, 250, 25, 85, 200.0, 150.0, 50.0, 360, 235, 400, 275),
(21, 12, 6, 1, 6, 4, 56, 50, 200, 25, 60, 113.1, 84.8, 28.3, 360, 235, 400, 275),
(22, 20, 10, 1, 10, 5, 68, 50, 250, 25, 73, 200.0, 150.0, 50.0, 360, 235, 400, 275),
(31, 12, 6, 1, 6, 4, 60, 50, 200, 25, 64, 113.1, 84.8, 28.3, 360, 235, 400, 275),
(32, 20, 10, 1, 10, 5, 80, 50, 250, 25, 85, 200.0, 150.0, 50.0, 360, 235, 400, 275),
(51, 12, 6, 1, 6, 4, 60, 50, 200, 25, 64, 113.1, 84.8, 28.3, 360, 235, 400, 275),
(52, 20, 10, 1, 10, 5, 80, 50, 250, 25, 85, 200.0, 150.0, 50.0, 360, 235, 400, 275),
(71, 12, 6, 1, 6, 4, 60, 50, 200, 25, 64, 113.1, 84.8, 28.3, 360, 235, 400, 275),
(72, 20, 10, 1, 10, 5, 80, 50, 250, 25, 85, 200.0, 150.0, 50.0, 360, 235, 400, 275);

-- 28/15 cold rolled, smooth; 38/17 hot rolled, toothed. bch, hch, t (mm); Wpl mm³; Iy mm⁴;
-- cmin, hef, x (mm). hef = hch + anchor height. DIBt 29/20 and 38/23 in their place: cmin is the
-- table's single-rail edge distance (100, 150), hef the table's hmin less the cover (80, 96).
INSERT INTO RailProfiles VALUES
(101, '28/15', 1, 2, 1, 1, 0, 28, 15, 2.3, 2.3, 12, 6, 820, 4060, 50, 79, 25, 11),
(102, '38/17', 1, 1, 2, 2, 0, 38, 17, 3.0, 3.0, 18, 8, 1520, 8920, 75, 97, 25, 12),
(201, '29/20', 2, 2, 1, 1, 0, 29, 20, 2.5, 2.5, 13, 6, 1100, 7100, 100, 80, 25, 21),
(202, '38/23', 2, 1, 2, 2, 0, 38, 23, 3.0, 3.0, 18, 8, 2050, 14300, 150, 96, 25, 22),
(301, '28/15', 3, 2, 1, 1, 0, 28, 15, 2.3, 2.3, 12, 6, 820, 4060, 50, 79, 25, 31),
(302, '38/17', 3, 1, 2, 2, 0, 38, 17, 3.0, 3.0, 18, 8, 1520, 8920, 75, 97, 25, 32),
(501, '28/15', 5, 2, 1, 1, 0, 28, 15, 2.3, 2.3, 12, 6, 820, 4060, 50, 79, 25, 51),
(502, '38/17', 5, 1, 2, 2, 0, 38, 17, 3.0, 3.0, 18, 8, 1520, 8920, 75, 97, 25, 52),
(503, '38/17 INT', 5, 1, 2, 2, 1, 38, 17, 3.0, 3.0, 18, 8, 1520, 8920, 75, 97, 25, 52),
(701, '28/15', 7, 2, 1, 1, 0, 28, 15, 2.3, 2.3, 12, 6, 820, 4060, 50, 79, 25, 71),
(702, '38/17', 7, 1, 2, 2, 0, 38, 17, 3.0, 3.0, 18, 8, 1520, 8920, 75, 97, 25, 72);

-- Anchor count = ceil((Length - 2 x) / smax + 1): 28/15 (smax 200): 150 -> 2, 300 -> 3,
-- 1050 -> 6; 38/17 (smax 250): 150 -> 2, 300 -> 2, 1050 -> 5. Material 1 galvanized, 2 stainless.
INSERT INTO Rails (RailProfileID, Name, Length, AnchorCount, Material, IsStainlessSteel, Fuk, Fyk, IsStandardLength)
SELECT p.ID, 'VALDEZO ' || p.ProfileName, l.Length, CAST((l.Length - 2 * p.RailProfileX) / a.AnchorProfileSmax + 0.999999 AS INTEGER) + 1,
       m.Material, m.IsStainlessSteel, m.Fuk, m.Fyk, 1
FROM RailProfiles p JOIN AnchorProperties a ON a.APDesignCodeProfileID = p.AnchorProfileId,
     (SELECT 150.0 AS Length UNION ALL SELECT 300.0 UNION ALL SELECT 1050.0 UNION ALL SELECT 6070.0) l,
     (SELECT 1 AS Material, 0 AS IsStainlessSteel, 360.0 AS Fuk, 235.0 AS Fyk UNION ALL SELECT 2, 1, 500.0, 355.0) m;

-- ETA bolt resistances (kN, Nm): NRk,s = As fuk, VRk,s = 0.5 As fuk, M0Rk,s = 1.2 Wel fuk;
-- gamma Ms,N = 1.2 fuk / fyk (>= 1.4 for 8.8 taken as 1.5), gamma Ms,V = 1.0 fuk / fyk.
INSERT INTO BoltValues
SELECT d.ID, v.StrengthClassID, v.Diameter, v.Material, v.NRkss, v.VRkss, v.M0Rks, v.GammaNMss, v.GammaMss
FROM DesignCodes d,
     (SELECT 1 AS StrengthClassID, 10.0 AS Diameter, 1 AS Material, 23.2 AS NRkss, 11.6 AS VRkss, 29.9 AS M0Rks, 2.0 AS GammaNMss, 1.67 AS GammaMss
      UNION ALL SELECT 2, 10.0, 1, 46.4, 23.2, 59.8, 1.5, 1.25
      UNION ALL SELECT 1, 12.0, 1, 33.7, 16.9, 52.3, 2.0, 1.67
      UNION ALL SELECT 2, 12.0, 1, 67.4, 33.7, 104.7, 1.5, 1.25
      UNION ALL SELECT 1, 16.0, 1, 62.8, 31.4, 133.0, 2.0, 1.67
      UNION ALL SELECT 2, 16.0, 1, 125.6, 62.8, 265.9, 1.5, 1.25) v
WHERE d.ID <> 3;

-- ICC bolt strengths (N, Nmm) and strength reduction factors.
INSERT INTO BoltValuesIcc VALUES
('HS 28/15', 1, 10, 23200, 11600, 29900, 0.75, 0.65, 0.75), ('HS 28/15', 2, 10, 46400, 23200, 59800, 0.75, 0.65, 0.75),
('HS 38/17', 1, 12, 33700, 16900, 52300, 0.75, 0.65, 0.75), ('HS 38/17', 2, 12, 67400, 33700, 104700, 0.75, 0.65, 0.75),
('HS 38/17', 1, 16, 62800, 31400, 133000, 0.75, 0.65, 0.75), ('HS 38/17', 2, 16, 125600, 62800, 265900, 0.75, 0.65, 0.75);

-- The DIBt bolt proof reads its bolt profile names as the channel profiles of its tables.
INSERT INTO BoltProfiles (ID, DesignCodeID, BoltProfileName, RailProfile)
SELECT d.ID * 10 + 1, d.ID, 'HS 28/15', '28/15' FROM DesignCodes d WHERE d.ID <> 2 UNION ALL
SELECT d.ID * 10 + 2, d.ID, 'HS 38/17', '38/17' FROM DesignCodes d WHERE d.ID <> 2 UNION ALL
SELECT 21, 2, '29/20', '29/20' UNION ALL SELECT 22, 2, '38/23', '38/23';

-- Geometry type 1: diameter, length, head widths b1 and b2, head height k (mm); b3 unused (0).
-- Names as the bolt factory reads them: "HS 38/17 M12 x 40" (it cuts the length at " x").
INSERT INTO Bolts (BoltProfileID, BoltName, BoltGeometryTypeID, BoltGeometryDiameter, BoltGeometryLength,
                   BoltGeometryB1, BoltGeometryB2, BoltGeometryB3, BoltGeometryK, StrengthClassID, Material,
                   MetamaterialFV46, MetamaterialGV46, MetamaterialFV88, MetamaterialGV88,
                   "MetamaterialA4-50", "MetamaterialA4-70", MetamaterialHCR)
SELECT bp.ID, 'HS ' || bp.RailProfile || ' M' || CAST(g.Diameter AS INTEGER) || ' x ' || CAST(g.Length AS INTEGER),
       1, g.Diameter, g.Length, g.B1, g.B2, 0, g.K, s.StrengthClassID, 1,
       s.StrengthClassID = 1, s.StrengthClassID = 1, s.StrengthClassID = 2, s.StrengthClassID = 2, 0, 0, 0
FROM BoltProfiles bp,
     (SELECT '28/15' AS RailProfile, 10.0 AS Diameter, 30.0 AS Length, 14.0 AS B1, 30.0 AS B2, 6.0 AS K
      UNION ALL SELECT '28/15', 10.0, 50.0, 14.0, 30.0, 6.0
      UNION ALL SELECT '38/17', 12.0, 40.0, 17.0, 40.0, 8.0
      UNION ALL SELECT '38/17', 16.0, 60.0, 17.0, 40.0, 10.0
      UNION ALL SELECT '29/20', 12.0, 40.0, 15.0, 30.0, 8.0
      UNION ALL SELECT '38/23', 12.0, 40.0, 17.0, 40.0, 8.0
      UNION ALL SELECT '38/23', 16.0, 60.0, 17.0, 40.0, 10.0) g,
     (SELECT 1 AS StrengthClassID UNION ALL SELECT 2) s
WHERE g.RailProfile = bp.RailProfile;

INSERT INTO DWGBlocks VALUES
('VALDEZO-CE_28_15-FV-100-KF.dwg', 'RAIL_28_15', 'ANCHOR_CONNECTION_28_15', 'ANCHOR_B6', 1, 150, 9.0),
('VALDEZO-CE_38_17-FV-100-KF.dwg', 'RAIL_38_17', 'ANCHOR_CONNECTION_38_17', 'ANCHOR_I', 1, 150, 11.0);

-- Fatigue resistances (kN) under 2·10⁶ cycles for ETA-D and EOTA.
INSERT INTO FatigueLoading
SELECT p.ProfileName, p.DesignCodeID, f.BoltDiameter, f.IsStainlessSteel, f.deltaNRd, f.deltaVRd
FROM RailProfiles p,
     (SELECT '28/15' AS ProfileName, 0.0 AS BoltDiameter, 0 AS IsStainlessSteel, 1.8 AS deltaNRd, 1.2 AS deltaVRd
      UNION ALL SELECT '28/15', 0.0, 1, 1.6, 1.1 UNION ALL SELECT '28/15', 10.0, 0, 1.5, 1.0 UNION ALL SELECT '28/15', 10.0, 1, 1.3, 0.9
      UNION ALL SELECT '38/17', 0.0, 0, 2.6, 1.8 UNION ALL SELECT '38/17', 0.0, 1, 2.3, 1.6 UNION ALL SELECT '38/17', 12.0, 0, 2.2, 1.5
      UNION ALL SELECT '38/17', 12.0, 1, 2.0, 1.4 UNION ALL SELECT '38/17', 16.0, 0, 2.4, 1.7 UNION ALL SELECT '38/17', 16.0, 1, 2.1, 1.5) f
WHERE p.ProfileName = f.ProfileName AND p.DesignCodeID IN (1, 5);

-- Fire resistances (kN) for R60 and R90, lower for the longer exposure.
INSERT INTO FireExposure
SELECT p.ProfileName, p.DesignCodeID, f.BoltDiameter, f.FireResistance, f.NRd_fi_a, f.VRd_fi_a, f.NRd_fi_l, f.VRd_fi_l
FROM RailProfiles p,
     (SELECT '28/15' AS ProfileName, 0.0 AS BoltDiameter, 'R60' AS FireResistance, 1.2 AS NRd_fi_a, 1.2 AS VRd_fi_a, 1.2 AS NRd_fi_l, 1.2 AS VRd_fi_l
      UNION ALL SELECT '28/15', 0.0, 'R90', 0.8, 0.8, 0.8, 0.8 UNION ALL SELECT '28/15', 10.0, 'R60', 1.2, 1.2, 0.9, 0.9
      UNION ALL SELECT '28/15', 10.0, 'R90', 0.8, 0.8, 0.6, 0.6
      UNION ALL SELECT '38/17', 0.0, 'R60', 2.0, 2.0, 2.0, 2.0 UNION ALL SELECT '38/17', 0.0, 'R90', 1.4, 1.4, 1.4, 1.4
      UNION ALL SELECT '38/17', 12.0, 'R60', 2.0, 2.0, 1.5, 1.5 UNION ALL SELECT '38/17', 12.0, 'R90', 1.4, 1.4, 1.0, 1.0
      UNION ALL SELECT '38/17', 16.0, 'R60', 2.0, 2.0, 1.8, 1.8 UNION ALL SELECT '38/17', 16.0, 'R90', 1.4, 1.4, 1.2, 1.2) f
WHERE p.ProfileName = f.ProfileName AND p.DesignCodeID IN (1, 5);

INSERT INTO RailSeismicEota VALUES
(1, '28/15', 0), (1, '28/15', 1), (1, '38/17', 0), (1, '38/17', 1),
(2, '38/17', 0), (3, '28/15', 0), (3, '38/17', 0), (4, '38/17', 0), (5, '38/17', 0);

-- Display names of the variables that input, printing and results look up. DesignCode 0 holds
-- the names for every code; a row for a code replaces it there.
INSERT INTO VarNameEnums VALUES
('Loads.Nd'), ('Loads.Vd'), ('Loads.Nxd'), ('Loads.Nkg'), ('Loads.Nkq'), ('Loads.Vkg'), ('Loads.Vkq'),
('Loads.Nxkg'), ('Loads.Nxkq'), ('Geometry.E1'), ('Geometry.E2'), ('Geometry.C11'), ('Geometry.C12'),
('Geometry.Ss'), ('Geometry.Xs'), ('Material.Concrete');

INSERT INTO VarNames VALUES
('Loads.Nd', 0, 'N', 'Ed'), ('Loads.Vd', 0, 'V', 'Ed'), ('Loads.Nxd', 0, 'V', 'Ed,x'),
('Loads.Nkg', 0, 'N', 'gk'), ('Loads.Nkq', 0, 'N', 'qk'), ('Loads.Vkg', 0, 'V', 'gk'), ('Loads.Vkq', 0, 'V', 'qk'),
('Loads.Nxkg', 0, 'V', 'gk,x'), ('Loads.Nxkq', 0, 'V', 'qk,x'),
('Geometry.E1', 0, 'e', '1'), ('Geometry.E2', 0, 'e', '2'), ('Geometry.C11', 0, 'c', '1,1'), ('Geometry.C12', 0, 'c', '1,2'),
('Geometry.Ss', 0, 's', 's'), ('Geometry.Xs', 0, 'x', 's'), ('Material.Concrete', 0, 'Concrete', ''),
('Loads.Nd', 3, 'N', 'ua'), ('Loads.Vd', 3, 'V', 'ua'), ('Loads.Nxd', 3, 'V', 'ua,x'),
('Loads.Nkg', 3, 'N', 'D'), ('Loads.Nkq', 3, 'N', 'L'), ('Loads.Vkg', 3, 'V', 'D'), ('Loads.Vkq', 3, 'V', 'L'),
('Loads.Nxkg', 3, 'V', 'D,x'), ('Loads.Nxkq', 3, 'V', 'L,x'), ('Material.Concrete', 3, 'f''c', '');
