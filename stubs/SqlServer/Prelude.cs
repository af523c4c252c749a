// Stand-in for Microsoft SQL Server for this suite: the PostgreSQL objects (schema tsql) that give T-SQL's built-ins.
namespace SqlServerStandIn;

/// <summary>
/// scope_identity returns lastval(), the last sequence value drawn anywhere in the session,
/// including by triggers or other tables, not only by inserts in the current scope as in SQL
/// Server; before any value is drawn the error is caught and NULL comes back. datepart weekday
/// counts from Sunday as 1 whatever SET DATEFIRST says, and datediff counts any unit it does not
/// list in days, where SQL Server rejects an unknown datepart.
/// </summary>
public static class Prelude
{
    public const string Version = "tsql-7";

    /// <summary>
    /// object_id ignores its type argument, so any object of the asked name is found. LIKE on
    /// numbers, uuids and timestamps goes through ILIKE, which has no [a-z] ranges. sysobjects
    /// gives every row the current time as crdate, and syscolumns gives PostgreSQL type oids as
    /// xtype and lengths in characters (varchar(50): atttypmod 54, giving 50), not SQL Server's
    /// bytes.
    /// </summary>
    public const string Sql = """
CREATE SCHEMA IF NOT EXISTS tsql;
CREATE TABLE IF NOT EXISTS tsql.cols (tbl text, col text, spelling text, decl text, ident boolean DEFAULT false, PRIMARY KEY (tbl, col));
CREATE TABLE IF NOT EXISTS tsql.objs (id serial, name text PRIMARY KEY, spelling text, type text, body text);
DO $$ BEGIN CREATE DOMAIN tsql.tsql_bit AS smallint; EXCEPTION WHEN others THEN NULL; END $$;
-- datetime keeps time in 1/300 s steps; a value read back and compared again (LINQ to SQL's update check) must match.
CREATE OR REPLACE FUNCTION tsql.getdate() RETURNS timestamp LANGUAGE sql STABLE AS $$
    SELECT date_trunc('second', t) + round(extract(microseconds FROM t)::numeric % 1000000 * 0.0003) / 300 * interval '1 second'
    FROM (SELECT statement_timestamp()::timestamp AS t) q $$;
CREATE OR REPLACE FUNCTION tsql.newid() RETURNS uuid LANGUAGE sql VOLATILE AS $$ SELECT gen_random_uuid() $$;
CREATE OR REPLACE FUNCTION tsql.scope_identity() RETURNS numeric(38,0) LANGUAGE plpgsql AS $$ BEGIN RETURN lastval(); EXCEPTION WHEN others THEN RETURN NULL; END $$;
CREATE OR REPLACE FUNCTION tsql.len(text) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT length(rtrim($1)) $$;
CREATE OR REPLACE FUNCTION tsql.len(integer) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT length($1::text) $$;
CREATE OR REPLACE FUNCTION tsql.len(numeric) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT length($1::text) $$;
CREATE OR REPLACE FUNCTION tsql.year(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT extract(year FROM $1)::int $$;
CREATE OR REPLACE FUNCTION tsql.month(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT extract(month FROM $1)::int $$;
CREATE OR REPLACE FUNCTION tsql.day(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT extract(day FROM $1)::int $$;
CREATE OR REPLACE FUNCTION tsql.datepart(u text, d timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE u WHEN 'weekday' THEN extract(dow FROM d)::int + 1 WHEN 'dayofyear' THEN extract(doy FROM d)::int
        WHEN 'millisecond' THEN extract(milliseconds FROM d)::int % 1000 ELSE date_part(u, d)::int END $$;
CREATE OR REPLACE FUNCTION tsql.datediff(u text, a timestamp, b timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE u
        WHEN 'year' THEN extract(year FROM b)::int - extract(year FROM a)::int
        WHEN 'quarter' THEN (extract(year FROM b)::int * 4 + extract(quarter FROM b)::int) - (extract(year FROM a)::int * 4 + extract(quarter FROM a)::int)
        WHEN 'month' THEN (extract(year FROM b)::int * 12 + extract(month FROM b)::int) - (extract(year FROM a)::int * 12 + extract(month FROM a)::int)
        WHEN 'week' THEN ((b::date - extract(dow FROM b)::int) - (a::date - extract(dow FROM a)::int)) / 7
        WHEN 'hour' THEN (extract(epoch FROM date_trunc('hour', b) - date_trunc('hour', a)) / 3600)::int
        WHEN 'minute' THEN (extract(epoch FROM date_trunc('minute', b) - date_trunc('minute', a)) / 60)::int
        WHEN 'second' THEN extract(epoch FROM date_trunc('second', b) - date_trunc('second', a))::int
        WHEN 'millisecond' THEN (extract(epoch FROM b - a) * 1000)::int
        ELSE b::date - a::date END $$;
CREATE OR REPLACE FUNCTION tsql.dateadd(u text, n double precision, d timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE u WHEN 'quarter' THEN d + trunc(n) * 3 * interval '1 month' WHEN 'dayofyear' THEN d + trunc(n) * interval '1 day'
        WHEN 'weekday' THEN d + trunc(n) * interval '1 day' ELSE d + trunc(n) * ('1 ' || u)::interval END $$;
CREATE OR REPLACE FUNCTION tsql.tsql_str(v timestamp, style int DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE coalesce(style, 0) WHEN 23 THEN to_char(v, 'YYYY-MM-DD') WHEN 120 THEN to_char(v, 'YYYY-MM-DD HH24:MI:SS')
        WHEN 20 THEN to_char(v, 'YYYY-MM-DD HH24:MI:SS') WHEN 121 THEN to_char(v, 'YYYY-MM-DD HH24:MI:SS.MS')
        WHEN 21 THEN to_char(v, 'YYYY-MM-DD HH24:MI:SS.MS') WHEN 126 THEN to_char(v, 'YYYY-MM-DD"T"HH24:MI:SS.MS')
        WHEN 112 THEN to_char(v, 'YYYYMMDD') WHEN 111 THEN to_char(v, 'YYYY/MM/DD') WHEN 102 THEN to_char(v, 'YYYY.MM.DD')
        WHEN 108 THEN to_char(v, 'HH24:MI:SS') WHEN 8 THEN to_char(v, 'HH24:MI:SS') WHEN 101 THEN to_char(v, 'MM/DD/YYYY')
        WHEN 103 THEN to_char(v, 'DD/MM/YYYY') WHEN 110 THEN to_char(v, 'MM-DD-YYYY')
        ELSE to_char(v, 'Mon ') || lpad(extract(day FROM v)::text, 2) || to_char(v, ' YYYY ') || lpad(ltrim(to_char(v, 'HH12'), '0'), 2) || to_char(v, ':MIAM') END $$;
CREATE OR REPLACE FUNCTION tsql.tsql_str(v date, style int DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT tsql.tsql_str(v::timestamp, coalesce(style, 23)) $$;
CREATE OR REPLACE FUNCTION tsql.tsql_str(v text, style int DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT v $$;
CREATE OR REPLACE FUNCTION tsql.tsql_str(v integer, style int DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT v::text $$;
CREATE OR REPLACE FUNCTION tsql.tsql_str(v bigint, style int DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT v::text $$;
CREATE OR REPLACE FUNCTION tsql.tsql_str(v numeric, style int DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT v::text $$;
CREATE OR REPLACE FUNCTION tsql.tsql_str(v double precision, style int DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT v::text $$;
CREATE OR REPLACE FUNCTION tsql.tsql_str(v uuid, style int DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT upper(v::text) $$;
CREATE OR REPLACE FUNCTION tsql.tsql_str(v boolean, style int DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN v THEN '1' ELSE '0' END $$;
CREATE OR REPLACE FUNCTION tsql.ts_add(timestamp, double precision) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT $1 + $2 * interval '1 day' $$;
CREATE OR REPLACE FUNCTION tsql.ts_sub(timestamp, double precision) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT $1 - $2 * interval '1 day' $$;
DO $$ BEGIN CREATE OPERATOR tsql.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat); EXCEPTION WHEN others THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR tsql.+ (LEFTARG = timestamp, RIGHTARG = double precision, FUNCTION = tsql.ts_add); EXCEPTION WHEN others THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR tsql.- (LEFTARG = timestamp, RIGHTARG = double precision, FUNCTION = tsql.ts_sub); EXCEPTION WHEN others THEN NULL; END $$;
DO $$ DECLARE t text; BEGIN FOREACH t IN ARRAY ARRAY['integer', 'bigint', 'numeric', 'smallint', 'uuid', 'timestamp'] LOOP
    EXECUTE format('CREATE OR REPLACE FUNCTION tsql.like_ci(%s, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $f$ SELECT $1::text ILIKE $2 $f$', t);
    EXECUTE format('CREATE OR REPLACE FUNCTION tsql.notlike_ci(%s, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $f$ SELECT $1::text NOT ILIKE $2 $f$', t);
    BEGIN EXECUTE format('CREATE OPERATOR tsql.~~* (LEFTARG = %s, RIGHTARG = text, FUNCTION = tsql.like_ci)', t); EXCEPTION WHEN others THEN NULL; END;
    BEGIN EXECUTE format('CREATE OPERATOR tsql.!~~* (LEFTARG = %s, RIGHTARG = text, FUNCTION = tsql.notlike_ci)', t); EXCEPTION WHEN others THEN NULL; END;
END LOOP; END $$;
CREATE OR REPLACE FUNCTION tsql.uuid_eq(uuid, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $1 = $2::uuid $$;
CREATE OR REPLACE FUNCTION tsql.uuid_eq(text, uuid) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $1::uuid = $2 $$;
DO $$ BEGIN CREATE OPERATOR tsql.= (LEFTARG = uuid, RIGHTARG = text, FUNCTION = tsql.uuid_eq); EXCEPTION WHEN others THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR tsql.= (LEFTARG = text, RIGHTARG = uuid, FUNCTION = tsql.uuid_eq); EXCEPTION WHEN others THEN NULL; END $$;
CREATE OR REPLACE FUNCTION tsql.object_id(n text, t text DEFAULT NULL) RETURNS int LANGUAGE sql STABLE AS $$
    SELECT coalesce((SELECT c.oid::int FROM pg_class c WHERE c.relnamespace = 'public'::regnamespace AND c.relname = x),
        (SELECT -o.id FROM tsql.objs o WHERE o.name = x AND o.type IN ('FN', 'P')))
    FROM (SELECT lower(regexp_replace(regexp_replace(n, '^.*\.', ''), '[\[\]"]', '', 'g')) AS x) q $$;
CREATE OR REPLACE VIEW tsql.sysobjects AS
    SELECT coalesce(o.spelling, c.relname)::varchar(128) AS name, c.oid::int AS id,
        (CASE c.relkind WHEN 'r' THEN 'U' ELSE 'V' END)::char(2) AS xtype, (CASE c.relkind WHEN 'r' THEN 'U' ELSE 'V' END)::char(2) AS type,
        0 AS uid, 0 AS parent_obj, now()::timestamp AS crdate
    FROM pg_class c LEFT JOIN tsql.objs o ON o.name = c.relname
    WHERE c.relnamespace = 'public'::regnamespace AND c.relkind IN ('r', 'v')
    UNION ALL SELECT spelling, -id, type::char(2), type::char(2), 0, 0, now()::timestamp FROM tsql.objs WHERE type IN ('FN', 'P');
CREATE OR REPLACE VIEW tsql.syscolumns AS
    SELECT coalesce(k.spelling, a.attname)::varchar(128) AS name, a.attrelid::int AS id, a.attnum::smallint AS colid,
        a.atttypid::int AS xtype, (CASE WHEN a.atttypmod > 4 THEN a.atttypmod - 4 ELSE a.attlen END)::smallint AS length,
        (NOT a.attnotnull)::int AS isnullable
    FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid LEFT JOIN tsql.cols k ON k.tbl = c.relname AND k.col = a.attname
    WHERE c.relnamespace = 'public'::regnamespace AND a.attnum > 0 AND NOT a.attisdropped;
""";
}
