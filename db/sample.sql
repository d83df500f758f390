-- The sample template project a new database holds, so that Job > New job lists one: project "Sample" on the
-- press "Sample press", with the colour group "Sample" (black, cyan, magenta and yellow inks in wells 1 to 4 and the
-- paper "Paper", 31 reflectances in percent each, 400 to 700 nm, measured D50 with status T) and the colour bar
-- "Sample bar" (each ink's solid and 50 % tint, the three two-colour overprints, the three-colour gray, a 50/40/40
-- gray balance patch and the paper). The colour group also holds those overprints and grays, so that the Targets menu
-- lists a target of each kind for the group. Loaded only while there is no template project "Sample": a second start, and
-- template projects stored by the program or the tests, are left alone.
DO $$
DECLARE
    grid integer;
    barid integer;
    sideid integer;
BEGIN
    IF EXISTS (SELECT 1 FROM tblprojects p WHERE p.pjname = 'Sample' AND p.jbid IS NULL) THEN
        RETURN;
    END IF;
    -- The press as DBPressDataSource keeps it, a serialized PressInterface.Press: not perfecting, 4 ink units,
    -- 32 zones of 32.5 mm, no alley zones, zones numbered from the top.
    PERFORM sp_pressesinsert(NULL, 'Sample press', 'AAEAAAD/////AQAAAAAAAAAMAgAAAEBBVFNJSUNvcmUsIFZlcnNpb249MC4wLjAuMCwgQ3VsdHVyZT1uZXV0cmFsLCBQdWJsaWNLZXlUb2tlbj1udWxsBQEAAAAUUHJlc3NJbnRlcmZhY2UuUHJlc3MJAAAACm1faVByZXNzSUQJbV9zdHJOYW1lDW1fc3RyQ29tbWVudHMMbV9lUHJlc3NUeXBlDG1faVpvbmVDb3VudAxtX2Rab25lV2lkdGgRbV9kQWxsZXlab25lV2lkdGgLbV9pSW5rVW5pdHMTbV9iVG9wWm9uZUFzY2VuZGluZwABAQQAAAAAAAgZUHJlc3NJbnRlcmZhY2UuRVByZXNzVHlwZQIAAAAIBgYIAQIAAAD/////BgMAAAAMU2FtcGxlIHByZXNzBgQAAAAABfv///8ZUHJlc3NJbnRlcmZhY2UuRVByZXNzVHlwZQEAAAAHdmFsdWVfXwAIAgAAAAAAAAAgAAAAAAAAAABAQEAAAAAAAAAAAAQAAAABCw==');

    grid := sp_templatecolorgroupsinsert('Sample');
    DELETE FROM tblcolors c WHERE c.cogrid = grid;
    -- cottype 0 solid, 5 paper; codensityresponse 0 visual, 1 cyan (red filter), 2 magenta, 3 yellow;
    -- codillumobs 4 D50/2°, coddensitystatus 3 status T. The reflectances win over L*a*b* when a colour is read.
    INSERT INTO tblcolors (cogrid, coname, cottype, costandardtype, codensityresponse, copercent1, copercent2, copercent3,
        cocolor1id, cocolor2id, cocolor3id, codl, coda, codb, codillumobs, coddensitystatus, codrefls) VALUES
    (grid, 'Black', 0, 0, 0, -1, -1, -1, 0, 0, 0, 14.60, 0.72, -1.49, 4, 3, ARRAY[2.2, 2.2, 2.1, 2.1, 2.0, 2.0, 2.0, 2.0,
        1.9, 1.9, 1.9, 1.9, 1.9, 1.8, 1.8, 1.8, 1.8, 1.8, 1.8, 1.8, 1.8, 1.9, 1.9, 1.9, 1.9, 1.9, 1.9, 2.0, 2.0, 2.1, 2.1]),
    (grid, 'Cyan', 0, 0, 1, -1, -1, -1, 0, 0, 0, 54.43, -36.21, -45.06, 4, 3, ARRAY[45.0, 48.5, 52.0, 55.0, 58.0, 59.0, 60.0,
        60.0, 60.0, 58.0, 56.0, 50.5, 45.0, 37.5, 30.0, 23.5, 17.0, 12.5, 8.0, 5.8, 3.5, 3.0, 2.5, 2.4, 2.2, 2.2, 2.2, 2.4, 2.5, 3.0, 3.5]),
    (grid, 'Magenta', 0, 0, 2, -1, -1, -1, 0, 0, 0, 49.29, 77.48, -18.56, 4, 3, ARRAY[40.0, 42.5, 45.0, 42.5, 40.0, 34.0,
        28.0, 20.0, 12.0, 8.5, 5.0, 4.0, 3.0, 2.8, 2.5, 2.8, 3.0, 6.5, 10.0, 25.0, 40.0, 55.0, 70.0, 75.0, 80.0, 82.0, 84.0, 85.0, 86.0, 86.5, 87.0]),
    (grid, 'Yellow', 0, 0, 3, -1, -1, -1, 0, 0, 0, 90.95, -5.30, 88.93, 4, 3, ARRAY[5.0, 4.5, 4.0, 4.0, 4.0, 4.5, 5.0, 10.0,
        15.0, 30.0, 45.0, 58.5, 72.0, 77.0, 82.0, 83.5, 85.0, 86.0, 87.0, 87.5, 88.0, 88.1, 88.2, 88.3, 88.4, 88.5, 88.6, 88.7, 88.8, 88.9, 89.0]),
    (grid, 'Paper', 5, 0, 0, -1, -1, -1, 0, 0, 0, 96.09, -0.13, 0.94, 4, 3, ARRAY[78.0, 82.0, 86.0, 87.5, 89.0, 89.2, 89.3,
        89.5, 89.7, 89.8, 90.0, 90.0, 90.1, 90.1, 90.2, 90.2, 90.2, 90.3, 90.3, 90.4, 90.4, 90.4, 90.5, 90.5, 90.5, 90.6, 90.6, 90.6, 90.6, 90.7, 90.7]);
    -- The colours printed over each other, made of the inks (their ids): the three two-colour overprints (cottype 2),
    -- the three-colour gray (3) and the 50/40/40 gray balance (6), with the density response the program determines.
    INSERT INTO tblcolors (cogrid, coname, cottype, costandardtype, codensityresponse, copercent1, copercent2, copercent3,
        cocolor1id, cocolor2id, cocolor3id, codillumobs, coddensitystatus)
    SELECT grid, v.coname, v.cottype, 0, v.response, v.percent1, v.percent2, v.percent3, c1.coid, c2.coid, coalesce(c3.coid, 0), 4, 3
    FROM (VALUES ('Cyan+Magenta', 2, 2, -1, -1, -1, 'Cyan', 'Magenta', NULL), ('Magenta+Yellow', 2, 3, -1, -1, -1, 'Magenta', 'Yellow', NULL),
        ('Cyan+Yellow', 2, 1, -1, -1, -1, 'Cyan', 'Yellow', NULL), ('Cyan+Magenta+Yellow', 3, 2, -1, -1, -1, 'Cyan', 'Magenta', 'Yellow'),
        ('Cyan 50%+Magenta 40%+Yellow 40%', 6, -1, 50, 40, 40, 'Cyan', 'Magenta', 'Yellow'))
        v(coname, cottype, response, percent1, percent2, percent3, name1, name2, name3)
    JOIN tblcolors c1 ON c1.cogrid = grid AND c1.coname = v.name1 JOIN tblcolors c2 ON c2.cogrid = grid AND c2.coname = v.name2
    LEFT JOIN tblcolors c3 ON c3.cogrid = grid AND c3.coname = v.name3;

    -- A normal bar (cbtype 1), patches 6 mm wide and 5 mm high. patype 0 solid, 1 tint, 2 overprint, 3 three-colour
    -- gray, 6 gray balance, 5 paper; -1 where a patch has no second or third well or tint.
    barid := sp_templatecolorbarsinsert('Sample bar', 1, '', 5, 6);
    INSERT INTO tblpatches (cbid, panumber, patype, painkwell1, painkwell2, painkwell3, patint1, patint2, patint3, pawidth, paheight, paenabled)
    SELECT barid, p.*, s.* FROM (VALUES (1, 0, 1, -1, -1, 100, -1, -1), (2, 0, 2, -1, -1, 100, -1, -1), (3, 0, 3, -1, -1, 100, -1, -1),
        (4, 0, 4, -1, -1, 100, -1, -1), (5, 1, 1, -1, -1, 50, -1, -1), (6, 1, 2, -1, -1, 50, -1, -1), (7, 1, 3, -1, -1, 50, -1, -1),
        (8, 1, 4, -1, -1, 50, -1, -1), (9, 2, 2, 3, -1, -1, -1, -1), (10, 2, 3, 4, -1, -1, -1, -1), (11, 2, 2, 4, -1, -1, -1, -1),
        (12, 3, 2, 3, 4, -1, -1, -1), (13, 6, 2, 3, 4, 50, 40, 40), (14, 5, -1, -1, -1, -1, -1, -1)) p, (VALUES (6.0, 5.0, true)) s;

    -- The front: the bar at the bottom, gripper side; the inks in wells 1 to 4; delta E 2000 (pjdefaultdeltaecalc 3)
    -- with kL = kC = 1, status T (3), D50 (4).
    sideid := sp_templatesheetsidesinsert(true, 3, 1, NULL, 'Sample bar', 'Sample', 'Paper');
    INSERT INTO tblinkwells (iwssid, iwnumber, iwison, coname, cogrname) VALUES (sideid, 1, true, 'Black', 'Sample'),
        (sideid, 2, true, 'Cyan', 'Sample'), (sideid, 3, true, 'Magenta', 'Sample'), (sideid, 4, true, 'Yellow', 'Sample');
    PERFORM sp_templateprojectsinsert(pjname => 'Sample', pjuseminuspaper => false, pjtrackinginfo => NULL, pjdensitystatus => 3,
        pjillumobs => 4, pjrestateallsheetonok => false, pjdefaultdeltaecalc => 3, pjusedensityonlyduringmakeready => false,
        pjassumepaperbeforefirstpatch => false, pjssidfront => sideid, pjssidback => NULL, pjjbtgid => NULL, pjldeltaecmc => 2,
        pjcdeltaecmc => 1, pjkldeltaecie94 => 1, pjkcdeltaecie94 => 1, pjkldeltaecie2000 => 1, pjkcdeltaecie2000 => 1,
        pjcompensationfactorfordotgain => 0, pjverbalcolortype => 0, pjsheetlength => 0, pjpaperalignmentoffset => 0,
        pjpaperalignmentonpress => 1, prname => 'Sample press', pjprofilingtargetid => -1);
END $$;
