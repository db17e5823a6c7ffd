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

-- Which furnace types process which feedstock types: written by the upload of either type.
CREATE TABLE IF NOT EXISTS allocation
(
    feedstock_type_id integer NOT NULL REFERENCES feedstock_type (id) ON DELETE CASCADE,
    furnace_type_id   integer NOT NULL REFERENCES furnace_type (id) ON DELETE CASCADE,
    PRIMARY KEY (feedstock_type_id, furnace_type_id)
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
