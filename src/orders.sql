-- Схема сервера заказов (MySQL / MariaDB)
CREATE TABLE IF NOT EXISTS orders (
    id INT AUTO_INCREMENT PRIMARY KEY,
    client_id VARCHAR(50) NOT NULL,
    store_id INT NOT NULL,
    sum_doc DECIMAL(15, 2) NOT NULL,
    notes TEXT
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS orders_specification (
    id INT AUTO_INCREMENT PRIMARY KEY,
    order_id INT NOT NULL,
    product_id INT NOT NULL,
    quantity INT NOT NULL,
    price DECIMAL(15, 2) NOT NULL,
    product_code VARCHAR(50),
    product_name VARCHAR(255),
    FOREIGN KEY (order_id) REFERENCES orders (id)
) DEFAULT CHARSET = utf8mb4;
