-- Tables of the ethylene configuration database (PostgreSQL). Run by OrionDatabase.Connect on every
-- connection: each statement creates its table only when it is absent.
-- Each object is kept as the XML of its own write method, with the columns its callers look it up by.

CREATE TABLE IF NOT EXISTS global_info
(
    key     text PRIMARY KEY,
    value   text
);

CREATE TABLE IF NOT EXISTS feedstock_type
(
    id          serial PRIMARY KEY,
    name        text NOT NULL UNIQUE,
    description text,
    xml         text NOT NULL,
    updated     timestamptz NOT NULL DEFAULT now()
);

CREATE TABLE IF NOT EXISTS furnace_type
(
    id          serial PRIMARY KEY,
    name        text NOT NULL UNIQUE,
    description text,
    spyro_id    integer,
    xml         text NOT NULL,
    updated     timestamptz NOT NULL DEFAULT now()
);

CREATE TABLE IF NOT EXISTS simulation_case
(
    id              serial PRIMARY KEY,
    furnace_type_id integer NOT NULL REFERENCES furnace_type (id) ON DELETE CASCADE,
    name            text NOT NULL,
    xml             text NOT NULL,
    UNIQUE (furnace_type_id, name)
);

CREATE TABLE IF NOT EXISTS simulation_result
(
    simulation_case_id integer PRIMARY KEY REFERENCES simulation_case (id) ON DELETE CASCADE,
    xml                text NOT NULL,
    imported           timestamptz NOT NULL DEFAULT now()
);

CREATE TABLE IF NOT EXISTS regression_set
(
    id              serial PRIMARY KEY,
    furnace_type_id integer NOT NULL REFERENCES furnace_type (id) ON DELETE CASCADE,
    name            text NOT NULL,
    description     text,
    simulation_case text,
    status          text NOT NULL,
    weights_xml     text,
    updated         timestamptz NOT NULL DEFAULT now(),
    UNIQUE (furnace_type_id, name)
);

CREATE TABLE IF NOT EXISTS regression
(
    regression_set_id integer PRIMARY KEY REFERENCES regression_set (id) ON DELETE CASCADE,
    xml               text NOT NULL,
    normalisation_xml text,
    regressed         timestamptz NOT NULL DEFAULT now()
);

CREATE TABLE IF NOT EXISTS furnace_bank
(
    id          serial PRIMARY KEY,
    name        text NOT NULL UNIQUE,
    description text,
    xml         text NOT NULL,
    updated     timestamptz NOT NULL DEFAULT now()
);
