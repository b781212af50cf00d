-- Схема прайс-листа поставщика (price.db, SQLite)
CREATE TABLE IF NOT EXISTS stores (
    id INTEGER PRIMARY KEY,
    name TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS categories (
    id INTEGER PRIMARY KEY,
    name TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS price (
    store_id INTEGER NOT NULL REFERENCES stores (id),
    ident INTEGER NOT NULL,
    id TEXT NOT NULL,
    part_number TEXT,
    name TEXT NOT NULL,
    ost NUMERIC NOT NULL DEFAULT 0,
    image BLOB,
    price NUMERIC NOT NULL DEFAULT 0,
    zakaz INTEGER NOT NULL DEFAULT 0,
    itogosum NUMERIC NOT NULL DEFAULT 0,
    categories_id INTEGER REFERENCES categories (id),
    date_create_price TEXT,
    check_order1 INTEGER NOT NULL DEFAULT 0,
    PRIMARY KEY (store_id, ident)
);
