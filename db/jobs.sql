-- The stored jobs, for JobUploaderToDB (sp_JobsInsert), DBJobDataSource and JobListFromDB: a job's modes, sheet
-- length and lock, the standard type of its sheet sides and the ink keys turned off on each side. A job belongs to
-- the project stored for it in the current projects (DBCurrentProjectDataSource, with its jbid).
CREATE TABLE IF NOT EXISTS tbljobs (jbid serial PRIMARY KEY, jbname text NOT NULL, jbisactualmode boolean,
    jbsheetlength double precision, jbisdensityonly boolean, jbispolarized boolean, jblockedby text);
-- Only the columns the job list reads; the project store adds its own (ALTER TABLE ... ADD COLUMN IF NOT EXISTS).
CREATE TABLE IF NOT EXISTS tblcurrentprojects (pjid serial PRIMARY KEY, pjname text NOT NULL, jbid integer);
CREATE TABLE IF NOT EXISTS tblsheetsidestandardtypes (ssid integer PRIMARY KEY, ssstandardtype integer);
CREATE TABLE IF NOT EXISTS tblinkwellkeysoffstatus (iwksiwssid integer NOT NULL, iwksiwnumber integer NOT NULL,
    iwkszonumber integer NOT NULL);

CREATE OR REPLACE FUNCTION sp_jobsinsert(jbname text, jbisactualmode boolean, jbsheetlength double precision,
    jbisdensityonly boolean, jbispolarized boolean) RETURNS integer LANGUAGE sql AS
$$ INSERT INTO tbljobs (jbname, jbisactualmode, jbsheetlength, jbisdensityonly, jbispolarized)
   VALUES (jbname, jbisactualmode, jbsheetlength, jbisdensityonly, jbispolarized) RETURNING jbid $$;

CREATE OR REPLACE FUNCTION sp_jobsselect(jbid integer) RETURNS TABLE ("jbName" text, "jbIsActualMode" boolean,
    "jbSheetLength" double precision, "jbIsDensityOnly" boolean, "jbIsPolarized" boolean) LANGUAGE sql AS
$$ SELECT j.jbname, j.jbisactualmode, j.jbsheetlength, j.jbisdensityonly, j.jbispolarized FROM tbljobs j
   WHERE j.jbid = sp_jobsselect.jbid $$;

-- A station locks a job it opens; a job another station holds is refused.
CREATE OR REPLACE FUNCTION sp_jobslock(jbid integer, jblockedby text) RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    holder text;
BEGIN
    SELECT j.jblockedby INTO holder FROM tbljobs j WHERE j.jbid = sp_jobslock.jbid;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'There is no job with the ID %.', sp_jobslock.jbid;
    END IF;
    IF holder IS NOT NULL AND holder <> sp_jobslock.jblockedby THEN
        RAISE EXCEPTION 'The job is open on %.', holder;
    END IF;
    UPDATE tbljobs j SET jblockedby = sp_jobslock.jblockedby WHERE j.jbid = sp_jobslock.jbid;
END $$;

CREATE OR REPLACE FUNCTION sp_sheetsidestandardtypeupdate(ssid integer, ssstandardtype integer) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblsheetsidestandardtypes (ssid, ssstandardtype) VALUES (ssid, ssstandardtype)
   ON CONFLICT (ssid) DO UPDATE SET ssstandardtype = EXCLUDED.ssstandardtype $$;

CREATE OR REPLACE FUNCTION sp_inkwellkeysoffstatusinsert(iwksiwssid integer, iwksiwnumber integer, iwkszonumber integer)
    RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblinkwellkeysoffstatus (iwksiwssid, iwksiwnumber, iwkszonumber) VALUES (iwksiwssid, iwksiwnumber, iwkszonumber) $$;

CREATE OR REPLACE FUNCTION sp_inkwellkeysoffstatuspersheetsideselect(iwksiwssid integer)
    RETURNS TABLE ("iwkszoNumber" integer, "iwksiwNumber" integer) LANGUAGE sql AS
$$ SELECT k.iwkszonumber, k.iwksiwnumber FROM tblinkwellkeysoffstatus k WHERE k.iwksiwssid = sp_inkwellkeysoffstatuspersheetsideselect.iwksiwssid $$;

-- The job list: the projects that have jobs, a project's jobs, a job's id.
CREATE OR REPLACE FUNCTION sp_jobprojectnamesselect() RETURNS TABLE ("pjName" text) LANGUAGE sql AS
$$ SELECT DISTINCT p.pjname FROM tblcurrentprojects p JOIN tbljobs j ON j.jbid = p.jbid ORDER BY p.pjname $$;

CREATE OR REPLACE FUNCTION sp_jobnamesselectforproject(pjname text) RETURNS TABLE ("jbName" text) LANGUAGE sql AS
$$ SELECT j.jbname FROM tblcurrentprojects p JOIN tbljobs j ON j.jbid = p.jbid
   WHERE p.pjname = sp_jobnamesselectforproject.pjname ORDER BY j.jbname $$;

CREATE OR REPLACE FUNCTION sp_jobidselect(jbname text, pjname text) RETURNS TABLE ("jbID" integer) LANGUAGE sql AS
$$ SELECT max(j.jbid) FROM tblcurrentprojects p JOIN tbljobs j ON j.jbid = p.jbid
   WHERE p.pjname = sp_jobidselect.pjname AND j.jbname = sp_jobidselect.jbname $$;

-- JobLoader: whether a template project measures density only until an OK sheet is set.
CREATE OR REPLACE FUNCTION sp_templateprojectusedensityonlyduringmakereadyselect(pjname text)
    RETURNS TABLE ("pjUseDensityOnlyDuringMakeReady" boolean) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT p.pjusedensityonlyduringmakeready FROM tblprojects p
        WHERE p.pjname = sp_templateprojectusedensityonlyduringmakereadyselect.pjname AND p.jbid IS NULL LIMIT 1;
END $$;
